/*
 * Sets every animation state on this object to animationSpeed each frame, so changes take effect
 * at once.
 */
using UnityEngine;
using System;

[Serializable]
public class MonsterSpeed : MonoBehaviour
{
    public float animationSpeed;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        foreach (AnimationState state in animation)
        {
            state.speed = animationSpeed;
        }
    }

}
