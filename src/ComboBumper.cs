/*
 * Animates a combo display from two timestamps that ScoreKeeper.success writes: lastBump gives a
 * 0.1 s enlargement to 1.25x, and lastMegaBump gives a one-second flight up to (0, 4) and back.
 * Start records the resting local position, and an active mega bump takes priority over a small
 * one.
 */
using UnityEngine;

public class ComboBumper : MonoBehaviour {

    public static ComboBumper instance;
    private Vector3 initialPosition;
    private Vector3 megaBumpPosition;
    public float lastBump = -999f;
    public float lastMegaBump = -999f;
    private float bumpAnimationLength = 0.1f;
    private float megaBumpAnimationLength = 1f;
    private float bumpScale = 1.25f;
    private float megaBumpScale = 3f;


    // Use this for initialization
    void Start () {
        instance = this;
        initialPosition = transform.localPosition;
        megaBumpPosition = new Vector3(0f, 4f, initialPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
        if(Time.time < lastMegaBump + megaBumpAnimationLength)
        {
            // dt runs 0 to 1 over the mega bump: the first quarter flies out, the middle half
            // holds at the raised spot, and the last quarter returns.
            float dt = (Time.time - lastMegaBump) / megaBumpAnimationLength;
            if (dt < .25f)
            {
                float nt = dt * 4f;
                float x = Mathf.Lerp(initialPosition.x, megaBumpPosition.x, nt);
                // Squaring nt makes the rise start slowly; z traces a parabola that is 0 at nt = 0
                // and nt = 1 and peaks at 1 for nt = 0.5, pushing the object up to 6 units along z
                // mid-flight.
                float y = Mathf.Lerp(initialPosition.y, megaBumpPosition.y, nt * nt);
                float z = -Mathf.Pow(nt - .5f, 2) * 4 + 1;
                transform.localPosition = new Vector3(x, y, initialPosition.z + z * 6);
                transform.localScale = Vector3.Lerp(Vector3.one * bumpScale, Vector3.one * megaBumpScale, nt);
            }
            else if(dt < .75)
            {
                transform.localPosition = megaBumpPosition;
                transform.localScale = Vector3.one * megaBumpScale;
            }
            else
            {
                float nt = (dt - .75f) * 4f;
                float x = Mathf.Lerp(megaBumpPosition.x, initialPosition.x, nt);
                float y = Mathf.Lerp(megaBumpPosition.y, initialPosition.y, nt);
                transform.localPosition = new Vector3(x, y, initialPosition.z);
                transform.localScale = Vector3.Lerp(Vector3.one * megaBumpScale, Vector3.one, nt);
            }
        }
        else if(Time.time < lastBump + bumpAnimationLength)
        {
            transform.localScale = Vector3.one * bumpScale;
        }
        else
        {
            transform.localScale = Vector3.one;
            transform.localPosition = initialPosition;
        }
    }
}
