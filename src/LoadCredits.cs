/*
 * Loads the scene at build index 2 when clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadCredits : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
    Application.LoadLevel (2);
    }

}
