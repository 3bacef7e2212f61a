/*
 * Pulses the object's scale each secondsPerBeat: the third-of-a-beat shift puts the 3.5 peak on
 * each beat, decaying toward 2 before the next.
 */
using UnityEngine;

public class BounceToMusic : MonoBehaviour
{
    private float startTime;
    private float secondsPerBeat = .4444293385f;
	
	// Update is called once per frame
	void Update () {
        float teaseHackFactor = 3;
        float t = ((Time.time - startTime + (secondsPerBeat / teaseHackFactor)) % secondsPerBeat) / secondsPerBeat;
        float  t0 = teaseHackFactor *  t;
        float  nt = Mathf.Pow(t0, 1f -t0); 
        transform.localScale = Vector3.Lerp(Vector3.one * 2, Vector3.one * 3.5f, nt);
    }
}
