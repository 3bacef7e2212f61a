/*
 * Shows a ring of 20 markers that closes onto a target as its time arrives. Awake makes the
 * markers from a template as children. Update does nothing until flashSettings sets the lead-in to
 * begin one second before the target's timestamp, and then times the ring by the song's playback
 * position rather than game time.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeadInIndicator : MonoBehaviour
{
    private static float lengthOfAnimation = 1f;
    private float startOfAnimation;
    public TargetManager tManager;
    public GameObject indicatorTemplate;
    private List<GameObject> indicators;
    private int indicatorsCount = 20;
    private bool flashed = false;
    public GameObject fakeShadow;

    private void Awake()
    {
        indicators = new List<GameObject>();
        for (int i = 0; i < indicatorsCount; ++i)
        {
            GameObject gObj = Instantiate<GameObject>(indicatorTemplate);
            gObj.transform.parent = transform;
            indicators.Add(gObj);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!flashed)
        {
            return;
        }
        float t = (tManager.song.time - startOfAnimation) / lengthOfAnimation;
        if(t < 0)
        {
            return;
        }
        // The ring radius is 3 * (1 - nt): 2.25 at t = 0, 3 at t ≈ 0.33, and 0 at t = 1, the
        // target's timestamp; Lerp clamps nt above 1, keeping the markers on the center
        // afterwards.
        float nt = Mathf.Pow((t - .3333f) * 1.5f, 2);
        fakeShadow.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
        for (int i = 0; i < indicatorsCount; ++i)
        {
            float p = (float)i / indicatorsCount;
            float x = Mathf.Sin(p * Mathf.PI * 2);
            float y = Mathf.Cos(p * Mathf.PI * 2);
            indicators[i].SetActive(true);
            indicators[i].transform.localScale = Vector3.one * .75f;
            indicators[i].transform.localPosition = Vector3.Lerp(new Vector3(x, y, 0) * 3, Vector3.zero, nt);
        }
    }

    public void flashSettings()
    {
        startOfAnimation = tManager.target.timestamp - lengthOfAnimation;
        flashed = true;
    }
}
