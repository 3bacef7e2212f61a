/*
 * Plays a one-shot miss effect: Trigger shows the indicator, starts the attached sound and
 * detaches this object from its parent, then Update swings the indicator from -30 to 30 degrees
 * about Y over half a second and destroys the object.
 */
using UnityEngine;

public class FailureIndicator : MonoBehaviour {
    public GameObject indicator;
    public bool isTriggered = false;
    private static float lengthOfAnimation = .5f;
    private float startOfAnimation;

    // Update is called once per frame
    void Update () {
        if(!isTriggered)
        {
            return;
        }
        float t = (Time.time - startOfAnimation) / lengthOfAnimation;
        if(t < 1f)
        {
            float x = Mathf.Lerp(-30f, 30f, t);
            indicator.transform.rotation = Quaternion.Euler(0f, x, 0f);
        }else
        {
            Destroy(gameObject);
        }
	}

    public void Trigger()
    {
        isTriggered = true;
        indicator.SetActive(true);
        startOfAnimation = Time.time;
        GetComponent<AudioSource>().Play();
        gameObject.transform.parent = null;
    }
}
