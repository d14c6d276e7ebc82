/*
 * Moves a monster: it drops at 20 units per second until its local y reaches 0, then is pinned to
 * world y 0 and walks forward. After more than maxDistance it is destroyed and counted as missed,
 * and camera shake is enabled, which LevelManager_BK waits out before spawning the next word.
 */
using UnityEngine;
using System;

[Serializable]
public class Monsterwalk : MonoBehaviour
{
    public float mySpeed;
    public float maxDistance;

    float distanceTraveled;
    ScoreManager scoreManager;
    CameraShaker cameraShake;
    int difficultyLevel;

    public virtual void Start()
    {
        scoreManager = (ScoreManager) FindObjectOfType(typeof(ScoreManager));
		cameraShake = (CameraShaker) FindObjectOfType(typeof(CameraShaker));
        difficultyLevel = scoreManager.GetDifficulty();
        // Overrides the inspector value; difficulty 2 gives 6 units per second.
        mySpeed = 3 * difficultyLevel;
        distanceTraveled = 0;
    }

    public virtual void Update()
    {
        if(transform.localPosition.y <= 0)
        {
            var groundPosition = transform.position;
		    groundPosition.y = 0;
            transform.position = groundPosition;
            transform.Translate(Vector3.forward * mySpeed * Time.deltaTime);
            distanceTraveled += mySpeed * Time.deltaTime;
		    if(distanceTraveled > maxDistance)
		    {
		        Destroy(gameObject);
			    cameraShake.enabled = true;
			    scoreManager.DecreaseMonsterCounter();
			    scoreManager.IncreaseMissedMonsterCounter();
			    distanceTraveled = 0;
		    }
        }
        else
            transform.Translate((new Vector3(0,-1,0)) * 20 * Time.deltaTime);
    }

}
