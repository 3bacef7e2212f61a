/*
 * Plays a short burst effect. Awake builds eighteen hidden dash copies, each aimed along one axis
 * or diagonal, and Trigger shows them, records the start time and plays the attached audio. Update
 * then runs the animation for 0.2 seconds: the indicator grows and its emission fades while the
 * dashes fly outward. After that the whole object is disabled or destroyed, depending on
 * keepAfterComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuccessIndicator : MonoBehaviour {
	public GameObject indicator;
	public GameObject dashTemplate;
	public bool isTriggered;
	public bool keepAfterComplete;

	/// <summary>
	/// Duration in seconds; Update's t runs from 0 to 1 across it, so 0.1 s after Trigger gives t =
	/// 0.5.
	/// </summary>
	private static float lengthOfAnimation = 0.2f;

	private Renderer rend;

	private List<GameObject> dashes;
	private List<Vector3> directions;
	
	public float startOfAnimation { get; set; }

	void Awake () {
		rend = indicator.GetComponent<Renderer>();
		directions = new List<Vector3>();
		directions.Add( Vector3.up );
		directions.Add( Vector3.forward );
		directions.Add( Vector3.right );
		directions.Add( Vector3.back );
		directions.Add( Vector3.left );
		directions.Add( Vector3.down );
		directions.Add( (Vector3.up + Vector3.forward).normalized );
		directions.Add( (Vector3.up + Vector3.right).normalized );
		directions.Add( (Vector3.up + Vector3.back).normalized );
		directions.Add( (Vector3.up + Vector3.left).normalized );
		directions.Add( (Vector3.down + Vector3.forward).normalized );
		directions.Add( (Vector3.down + Vector3.right).normalized );
		directions.Add( (Vector3.down + Vector3.back).normalized );
		directions.Add( (Vector3.down + Vector3.left).normalized );
		directions.Add( (Vector3.forward + Vector3.right).normalized );
		directions.Add( (Vector3.forward + Vector3.left).normalized );
		directions.Add( (Vector3.back + Vector3.right).normalized );
		directions.Add( (Vector3.back + Vector3.left).normalized );

		dashes = new List<GameObject>();

		for (int i = 0; i < directions.Count; i++) {
			// Each dash looks along its direction, so its forward axis points outward from the
			// centre.
			GameObject d = Instantiate(dashTemplate, transform.position, Quaternion.LookRotation(directions[i]));
			d.transform.parent = transform;
			d.SetActive(false);
			dashes.Add(d);
		}
	}

	void Update() {
		if (isTriggered != true) {
			return;
		}

		float t = (Time.time - startOfAnimation) / lengthOfAnimation;

		if (t < 1) {
			// Scale goes from 2 to 3 while the emission fades from white to black over the same t.
			indicator.transform.localScale = Vector3.one * Mathf.Lerp(2, 3, t);
			rend.material.SetColor("_EmissionColor", Color.Lerp(Color.white, Color.black, t));

			for (int i = 0; i < dashes.Count; i++) {
				GameObject d = dashes[i];
				// Dashes travel from the centre to 5 units out; the cube-root ease front-loads
				// motion, so t = 0.125 already puts a dash at half distance (2.5 units).
				d.transform.localPosition = Vector3.Lerp(Vector3.zero, directions[i] * 5, ease(t));
				Color emission = Color.Lerp(Color.green, Color.black, t);
				d.GetComponent<Renderer>().material.SetColor("_EmissionColor", emission);
			}
		} else {
			// Once t reaches 1, kept indicators are only hidden, and all others are destroyed.
			if (keepAfterComplete) {
				gameObject.SetActive(false);
			}
			if (!keepAfterComplete) {
				Destroy (gameObject);
			}
		}
	}

	float ease(float t) {
		return Mathf.Pow(t, 1f / 3f);
	}

	public void Trigger() {
		isTriggered = true;
		indicator.SetActive(true);
		startOfAnimation = Time.time;
		GetComponent<AudioSource>().Play();

		if (!keepAfterComplete) {
			// Unparenting lets the effect outlive its parent, which in TargetManager destroys
			// itself right after calling Trigger.
			gameObject.transform.parent = null;
		}
		
		foreach (GameObject d in dashes) {
			d.SetActive(true);
		}
	}
}
