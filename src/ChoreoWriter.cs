using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

public class ChoreoWriter : MonoBehaviour {
    private GameObject palm;
    private AudioSource song;
    private float meter = .4444293385f;//spb
    private float beatOffset = .5f;
    private bool isRecording = false;
    private float startTimeOffset;
    private List<Target> targets;
    public float songStartTime;
    public GameObject screens;

    private void Awake()
    {
        song = GetComponent<AudioSource>();
        targets = new List<Target>();
    }

    // Use this for initialization
    void Start () {
        screens.SetActive(false);    
	}
	
	// Update is called once per frame
	void Update () {
		if(!isRecording && Input.GetKeyDown (KeyCode.R))
        {
            startTimeOffset = Time.time - songStartTime;
            StartRecording();
            song.time = songStartTime;
            song.Play();
        }
        if(isRecording)
        {
            if(Input.GetKeyDown(KeyCode.A))
            {
                addTarget();
            }
            if(Input.GetKeyDown(KeyCode.W))
            {
                WriteToDisk("choreo");
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                WriteToDisk("extra");
            }
        }
    }

    public void StartRecording()
    {
        isRecording = true;
        palm = GameObject.Find("palm");
        startTimeOffset = Time.time - songStartTime;
    }

    private void addTarget()
    {
        if(palm == null)
        {
            palm = GameObject.Find("palm");
        }
        float dt = Time.time - startTimeOffset;
        float correctDt = dt - beatOffset;
        int closestBeat = Mathf.RoundToInt(correctDt / meter);
        Target target = new Target(palm.transform.position, closestBeat * meter + beatOffset);
        target.closestBeat = closestBeat;
        targets.Add(target);
    }

    private void WriteToDisk(string fileName)
    {
        string path = null;
#if UNITY_EDITOR
        path = "Assets/Resources/" + fileName + ".csv";
#endif
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < targets.Count; ++i)
        {
            Target target = targets[i];
            string[] fields = { target.timestamp.ToString(), target.bullseye.x.ToString(), target.bullseye.y.ToString(), target.bullseye.z.ToString(), target.closestBeat.ToString() };
            sb.Append(string.Join(",", fields) + "," + i + "\n");
        }
        print(sb);
        using (FileStream fs = new FileStream(path, FileMode.Create))
        using (StreamWriter writer = new StreamWriter(fs))
            writer.Write(sb);
    }
}
