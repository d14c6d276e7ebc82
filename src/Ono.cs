/*
 * Rises at rise_speed in world space and lowers the material alpha linearly from 1 to 0 over
 * duration seconds, then destroys itself; duration 2 removes 0.5 alpha per second.
 */
using UnityEngine;
using System;

[Serializable]
public class Ono : MonoBehaviour
{
    public float duration;
    public float rise_speed;

    Vector3 crds_delta;
    float alpha;
    float life_loss;
    Color color;

    public virtual void Start() {
        alpha = 1.0f;
        life_loss = 1.0f/duration;
        crds_delta = new Vector3(0, rise_speed, 0);
        // The colour is captured once, so each frame rewrites the material with these RGB values
        // and the current alpha.
        color = renderer.material.color;
    }

    public virtual void Update() {

        transform.Translate(crds_delta * Time.deltaTime, Space.World);
        alpha = alpha - (Time.deltaTime * life_loss);                
        renderer.material.color = new Color(color.r, color.g, color.b, alpha);

        if (alpha <= 0)
            Destroy(gameObject);
    }
}
