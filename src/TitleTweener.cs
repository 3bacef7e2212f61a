/*
 * Moves the title object along its forward axis in response to hands and the song countdown, and
 * exposes itself through a static instance. Outside a song it keeps a muted loop playing. It
 * slides 16 units forward over 0.3 s when a first hand appears and back when the last one leaves.
 * startCountDown stops the loop and steps the title forward one offset per beat over a four-beat,
 * 4.8 s count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleTweener : MonoBehaviour {
	public static TitleTweener instance;

	int handCount;
	/// <summary>
	/// -999 makes the first lerp already finished, so the title starts at rest at its starting
	/// position.
	/// </summary>
	float timeFound = -999f;
	float timeLost = -999f;
	public bool isInSong;
	float countdownStart;
	float titleToggleAnimationTime = 0.3f;
	float countdownAnimationLength = 4.8f;
	
	Vector3 titleSpaceOffset;

	AudioSource mutedLoop;
	Vector3 startingPosition;

	void Awake() {
		mutedLoop = GetComponentInChildren<AudioSource>();
		startingPosition = transform.position;
		titleSpaceOffset = Vector3.forward * 16;
		instance = this;
	}

	void Update() {
		if (ScoreScreen.instance.isShowingScore) {
			// While the score shows, the title is parked one offset behind its start.
			transform.position = startingPosition + titleSpaceOffset * -1;
			return;
		}

		if (isInSong) {
			// Each beat lasts 1.2 s; at 1.8 s elapsedBeat is 1.5, giving roundedCurrentBeat 2 and
			// progress 0.5.
			float elapsedTime = (Time.time - countdownStart) / countdownAnimationLength;
			float elapsedBeat = elapsedTime * 4;
			float roundedCurrentBeat = Mathf.Ceil(elapsedBeat);
			float progressWithinCurrentBeat = elapsedBeat % 1;

			// After beat 4 the title stays where the last step left it.
			if (roundedCurrentBeat > 4) {
				return;
			}

			// The factor 5 finishes each step in the first fifth of its beat, about 0.24 s; Lerp
			// clamps the rest of the beat.
			transform.position = Vector3.Lerp(
				startingPosition + titleSpaceOffset * roundedCurrentBeat, 
				startingPosition + titleSpaceOffset * (roundedCurrentBeat + 1),
				progressWithinCurrentBeat * 5
			);
		} else {
			if (!mutedLoop.isPlaying) {
				mutedLoop.Play();
			}

			if (handCount > 0) {
				float animationProgress = (Time.time - timeFound) / titleToggleAnimationTime;
				transform.position = Vector3.Lerp(startingPosition, startingPosition + titleSpaceOffset, animationProgress);
			} else {
				float animationProgress = (Time.time - timeLost) / titleToggleAnimationTime;
				transform.position = Vector3.Lerp(startingPosition + titleSpaceOffset, startingPosition, animationProgress);
			}
		}
	}

	public void handFound() {
		handCount++;
		// Only the first hand restarts the forward slide, and only losing the last hand restarts
		// the return, so overlapping hands don't retrigger it.
		if (handCount == 1) {
			timeFound = Time.time;
		}
	}

	public void handLost() {
		handCount--;
		if (handCount == 0) {
			timeLost = Time.time;
		}
	}

	public void startCountDown() {
		isInSong = true;
		countdownStart = Time.time;
		mutedLoop.Stop();
	}
}
