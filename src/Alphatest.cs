/*
 * Plays the assigned alpha tween forward once at start, only when tweenAlpha is set.
 */
using UnityEngine;

public class Alphatest : MonoBehaviour {

public bool tweenAlpha;

public TweenAlpha buildPanelTweener;
	// Use this for initialization
	void Start () {
		 if (tweenAlpha)
        {
            buildPanelTweener.Play(true);     
        }  
	}
	void Update () {
	
	}
}
