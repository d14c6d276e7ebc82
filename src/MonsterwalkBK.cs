/*
 * Walks forward at the inspector mySpeed and, past maxDistance, is destroyed and the ScoreManager
 * monster counter decreased, with no falling, missed count or camera shake.
 */
using UnityEngine;
using System;

[Serializable]
public class MonsterwalkBK : MonoBehaviour
{
	public float mySpeed;
	public float maxDistance;
	
	float distanceTraveled;
	ScoreManager scoreManager;

	public virtual void Start ()
	{
		scoreManager = (ScoreManager) FindObjectOfType(typeof(ScoreManager));
		distanceTraveled = 0;
	}

	
	public virtual void Update ()
	{
		transform.Translate(Vector3.forward * mySpeed * Time.deltaTime);
		distanceTraveled += mySpeed * Time.deltaTime;
		if(distanceTraveled > maxDistance)
		{
			Destroy(gameObject);
			scoreManager.DecreaseMonsterCounter();
			distanceTraveled = 0;
		}
	}

    public virtual float GetPositionZ ()
    {
        return transform.localPosition.z - 4.08982f;
    }
}
