/*
 * The racket, formed by the player's feet. Awake finds the children named foot plus each feetNames
 * entry, zeroes their x and rotation, tilts the racket to -maxRacketAngle and attaches two outcome
 * props. While the player runs, Update moves the racket toward the finger. Each ball hit extends
 * or restarts the juggling streak, drives the perspective, plays sounds and effects and, from the
 * third juggle on, shows a bonus at most once a second. FootballEvent reads score and raises
 * maxScore from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootballRacket : MonoBehaviour {
	public static FootballRacket manager;
	public string[] feetNames;
	private List<Transform> feet;
	public CapsuleCollider capsuleCollider;

	[HideInInspector] public int score;
	[HideInInspector] public int maxScore;
    private float lastTimeRacketHitBall;
	private bool bonusTimeHasBeenDisplayed;

	void Awake () {
		manager = this;

		feet = new List<Transform> ();
		foreach (string feetName in feetNames) {
			// Every name must match a child; otherwise foot is null and the next line throws.
			Transform foot = transform.Find("foot" + feetName);
			feet.Add(foot);
			Vector3 pos = foot.localPosition;
			pos.x = 0;
			foot.localPosition = pos;
			foot.localEulerAngles = new Vector3(0, 0, 0);
		}
		
        transform.localEulerAngles = new Vector3(0, 0, -FootballVariables.manager.maxRacketAngle);

		GameObject op1 = GFXManager.manager.AddPropAt("Outcome1Balls", LAYER.gfx3D, new Vector3(-0.391f, -6.316f, 0), Quaternion.identity, null, true);
		op1.transform.parent = this.transform;
		GameObject op2 = GFXManager.manager.AddPropAt("Outcome2Balls", LAYER.gfx3D, new Vector3(-0.391f, -6.066f, 0), Quaternion.identity, null, true);
		op2.transform.parent = this.transform;
	}

	void Start () {
	}

	public void ResetScore() {
		score = 0;
	}
	
	private void SetScore() {
		// A hit that comes less than minTimeBetweenTwoJuggles after the previous one extends the
		// streak, and any slower hit starts over at 1. With 0.8 s, hits at 10, 10.5 and 11.6 s
		// give 1, 2 and then 1.
		if (Time.time - lastTimeRacketHitBall < FootballVariables.manager.minTimeBetweenTwoJuggles) {
			score++;
		}
		else {
			score = 1;
		}
        lastTimeRacketHitBall = Time.time;
	}
	
	public void Init() {
	}

	void FixedUpdate () {
		// Keeps the capsule collider at the racket's z tilt on every physics step.
		capsuleCollider.transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z);
	}
	
	void OnCollisionEnter (Collision col) {
		if (col.collider.tag == "Ball") {
			// The perspective step and the bounce sound use the score from before this hit is
			// counted.
			FootballEvent.manager.perspectiveManager.SetStepFromScore(score);

			if (Time.timeScale > 0)
				SoundEffectsManager.manager.BounceOnRacket(score);
			
			// feetNames needs at least two entries for this index.
			feet[1].localPosition = new Vector3(0, 0, 0);
			feet[1].localEulerAngles = new Vector3(0, 0, -180);		
			SetScore();
			
			GFXManager manager = GFXManager.manager;
			//objects colliding parent or not parent
			if (col.collider.transform.parent != null)
				manager.AddAnimElAt("AnimElFaucilleJaune",true, LAYER.gfx3D, col.contacts[0].point, 0, 1 + score * 0.5f,
				                     manager.transform.Find("GFX_FX_VFX/gfxJustCool/racket"));
			else
				manager.AddAnimElAt("AnimElFaucilleJaune",	true, LAYER.gfx3D, col.contacts[0].point, 0, 1 + score * 0.5f,
				                     null);
			
			// The bonus effect shows from the third juggle of a streak. The flag then blocks
			// repeats until the Invoke clears it 1 s later.
			if (score > 2) {
				if (bonusTimeHasBeenDisplayed == false) {
					manager.AddAnimElAt("AnimElBonus", true, LAYER.gfx3D,
					                     this.gameObject.transform.Find("propRacket").Find("outcomePoint").position, 0, 1,
					                     this.transform.Find("propRacket").Find("outcomePoint"));
					
					bonusTimeHasBeenDisplayed = true;
					Invoke("ResetBonusTimeHasBeenDisplayed", 1);
				}
			}

			SoundEffectsManager.manager.JugglingWithBall();
		}
	}

	void ResetBonusTimeHasBeenDisplayed() {
		bonusTimeHasBeenDisplayed = false;
	}
	
	/// <summary>
	/// Once the player runs, the foot moves toward the finger's x at speedFeetFollowFinger and tilts toward
	/// it, up to maxRacketAngle at distMaxRacketAngleReached.
	/// </summary>
	void Update () {
		if (FootballPlayer.manager.step != FootballPlayer.STEP.run || !Input.GetMouseButton(0))
			return;
		FootballVariables v = FootballVariables.manager;
		// Only the world x of the mouse position is used.
		float fingerX = FootballEvent.manager.cameraGUI.ScreenToWorldPoint(Input.mousePosition).x;
		Vector3 pos = transform.position;
		pos.x = Mathf.MoveTowards(pos.x, fingerX, v.speedFeetFollowFinger * Time.deltaTime);
		transform.position = pos;
		// The tilt follows the remaining gap, clamped. With maxRacketAngle 30 and
		// distMaxRacketAngleReached 2, a gap of 1 gives z = -15 and a gap of 4 gives -30.
		transform.localEulerAngles = new Vector3(0, 0, -v.maxRacketAngle * Mathf.Clamp((fingerX - pos.x) / v.distMaxRacketAngleReached, -1, 1));
	}
}
