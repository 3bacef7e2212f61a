/*
 * Target stores one beat's position and song time. TargetManager is placed by SetTarget and judges
 * hits only after arm. A Hand collider in the trigger sets pendingSuccess, and Update then reports
 * success or failure to ScoreKeeper before destroying the object.
 */
using UnityEngine;

public class Target {
	public Vector3 bullseye;
	public float timestamp;
	public int closestBeat;

	public Target(Vector3 bullseye, float timestamp) {
		this.bullseye = bullseye;
		this.timestamp = timestamp;
	}
}

public class TargetManager : MonoBehaviour {
	public Target target;
	public AudioSource song;

	bool isArmed;
	bool pendingSuccess;
	/// <summary>
	/// Half of it, 0.1 s, is used on each side: with timestamp 10, a hand counts from 9.9 s, and
	/// without one failure fires after 10.1 s.
	/// </summary>
	static float tolerance = 0.2f;

	LeadInIndicator leadIn;
	SuccessIndicator success;
	FailureIndicator failure;

	void Awake() {
		leadIn = GetComponentInChildren<LeadInIndicator>();
		success = GetComponentInChildren<SuccessIndicator>();
		failure = GetComponentInChildren<FailureIndicator>();
	}

	void Update() {
		if (!isArmed) {
			return;
		}

		if (song.time > target.timestamp && pendingSuccess) {
			success.Trigger();
			ScoreKeeper.instance.success();
			Destroy (gameObject);
		} else if (song.time > target.timestamp + tolerance / 2f) {
			failure.Trigger();
			ScoreKeeper.instance.failure();
			Destroy (gameObject);
		}
	}

	void OnTriggerStay(Collider other) { // called multiple times per second
		if (!pendingSuccess && song.time > target.timestamp - tolerance / 2f && other.gameObject.tag == "Hand") {
			pendingSuccess = true;
		}
	}

	/// <summary>
	/// Must run before arm, since Update and OnTriggerStay read target and song.
	/// </summary>
	public void SetTarget(Target target, AudioSource song) {
		transform.position = target.bullseye;
		this.target = target;
		this.song = song;
	}

	public void arm() {
		leadIn.flashSettings();
		isArmed = true;
		pendingSuccess = false;
	}
}
