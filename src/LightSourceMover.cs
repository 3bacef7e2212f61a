using UnityEngine;
using HoloPlaySDK;

public class LightSourceMover : MonoBehaviour {

    public GameObject lightSource;
    public Vector3 handPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        handPosition = RealsenseCalibrator.Instance.GetWorldPos(0);
        handPosition.y = handPosition.y - 5.5f;
        // Unlike the shadow, the light follows the hand including its lowered height.
        lightSource.transform.position = handPosition;
	}
}
