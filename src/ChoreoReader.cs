/*
 * Builds the playable targets from the "choreo" CSV in Resources. Each nonblank record becomes a
 * Target, instantiated from the prefab as a child of this object and handed this object's
 * AudioSource through TargetManager.SetTarget. Awake loads once and publishes the static instance,
 * and loadGame can be run again to destroy the current targets and rebuild them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChoreoReader : MonoBehaviour {
    public static ChoreoReader instance;
    public List<GameObject> targets;
    public GameObject targetPrefab;
    public float songStartTime;
    private AudioSource song;
    public float zMultiplier = 1.3f;

    private void Awake()
    {
        song = GetComponent<AudioSource>();
        targets = new List<GameObject>();
        loadGame();
        instance = this;
    }

    public void loadGame()
    {
        song.time = songStartTime;
        TextAsset csv = Resources.Load("choreo", typeof(TextAsset)) as TextAsset;
        string[] records = csv.text.Split(new char[] { '\n' });
        if (targets.Count > 0)
        {
            foreach (GameObject target in targets)
            {
                Destroy(target);
            }
            targets.Clear();
        }
        for (int i = 0; i < records.Length; ++i)
        {
            if (records[i] != string.Empty)
            {
                string[] fields = records[i].Split(new char[] { ',' });
                // Records are time, x, y, z; extra columns are ignored, and a record with fewer
                // than four numeric fields throws from float.Parse.
                Vector3 position = new Vector3(float.Parse(fields[1]), float.Parse(fields[2]) , float.Parse(fields[3]));
                position.z *= zMultiplier;
                float time = float.Parse(fields[0]);
                // Targets at or before songStartTime are dropped, since playback starts from that
                // offset.
                if (time > songStartTime)
                {
                    Target target = new Target(position, time);
                    GameObject gObj = Instantiate<GameObject>(targetPrefab);
                    gObj.GetComponent<TargetManager>().SetTarget(target, song);
                    targets.Add(gObj);
                    gObj.transform.parent = transform;
                }
            }
        }
    }
}
