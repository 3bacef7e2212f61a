/*
 * Reports hand found to TitleTweener on Start and hand lost when destroyed.
 */
using UnityEngine;

public class LeapHandRegistrar : MonoBehaviour {
	// Use this for initialization
	void Start () {
        TitleTweener.instance.handFound();
	}
	
	void OnDestroy () {
        TitleTweener.instance.handLost();
	}
}
