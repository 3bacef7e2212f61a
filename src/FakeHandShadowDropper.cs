/*
 * Each frame moves fakeShadow to y = 0 directly beneath the world position RealsenseCalibrator
 * reports for index 0.
 */
using UnityEngine;
using HoloPlaySDK;

public class FakeHandShadowDropper : MonoBehaviour {

    public GameObject fakeShadow;
    public Vector3 handPosition;
	
	// Update is called once per frame
	void Update () {
        handPosition = RealsenseCalibrator.Instance.GetWorldPos(0);
        handPosition.y = handPosition.y - 5.5f;
        fakeShadow.transform.position = new Vector3(handPosition.x, 0f, handPosition.z);
	}
}
