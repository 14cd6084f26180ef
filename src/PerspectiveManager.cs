using UnityEngine;
using System.Collections;

/// <summary>
/// Chooses the perspective step from the streak and the ball's height. A change of step is a flight
/// that lasts durationFlying, during which FootballEvent.ballIsFlying is true.
/// </summary>
public class PerspectiveManager : MonoBehaviour {
	public float durationFlying;
	public float bottomPosY;
	public int scoreHigh;
	[HideInInspector] public STEP step;
	private float timeBallReset;

	/// <summary>
	/// ATBOTTOM: the ball has fallen below bottomPosY. The clock waits there until the next juggle.
	/// </summary>
	public enum STEP {
		ATBOTTOM,
		LOW,
		HIGH
	};

	/// <summary>
	/// A ball below bottomPosY is put back after ballTimeReset, once per fall.
	/// </summary>
	public void Manage(Vector3 ballPos, int score) {
		if (ballPos.y < bottomPosY && Time.time > timeBallReset) {
			step = STEP.ATBOTTOM;
			timeBallReset = Time.time + FootballVariables.manager.ballTimeReset;
			FootballEvent.manager.ball.ResetBall(FootballVariables.manager.ballTimeReset, FootballVariables.manager.ballStartPosXAmp);
		}
	}

	/// <summary>
	/// Streaks below scoreHigh are LOW, the others HIGH.
	/// </summary>
	public void SetStepFromScore(int score) {
		STEP newStep = (score < scoreHigh) ? STEP.LOW : STEP.HIGH;
		if (newStep != step) {
			step = newStep;
			StartCoroutine(this.Coroutine_Flying());
		}
	}

	private IEnumerator Coroutine_Flying() {
		FootballEvent.manager.ballIsFlying = true;
		yield return new WaitForSeconds(durationFlying);
		FootballEvent.manager.ballIsFlying = false;
	}
}
