/*
 * Each frame shows either the Start button or the mandatory-options warning, never both, depending
 * on LevelManager.GetEnableStartButton. Both are found by name in Start, so they must be active
 * then.
 */
using UnityEngine;
using System;

[Serializable]
public class ManageStartButton : MonoBehaviour
{
    GameObject startButton;
    bool enableStartButton;
    GameObject mandatoryWarning;
    LevelManager levelManager;

    public virtual void Start()
    {
        startButton = GameObject.Find("Start");
        mandatoryWarning = GameObject.Find("MandatoryWarning");
        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
    }

    public virtual void Update()
    {
        enableStartButton = levelManager.GetEnableStartButton();
        startButton.SetActive(enableStartButton);    
        mandatoryWarning.SetActive(!enableStartButton);
    }

}
