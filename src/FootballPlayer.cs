/*
 * Animates the football player through STEP. Init sets animStart, places the shoes under the ball,
 * spawns the player graphics and plays the start clip at a speed equal to its length. An animation
 * event on the relay later moves the player to run and the idle clip. Only the first of EndVictory
 * and EndFailure plays, because both leave the step at animEnd.
 */
using UnityEngine;
using System.Collections;

public class FootballPlayer : MonoBehaviour {
	public static FootballPlayer manager;
	public FootballBall ball;
	public Camera cameraGUI;

	public STEP step;
	public Transform shoes;
	public BoxCollider shoesCollider;
	private Quaternion startRotation;

	public Animation animationPlayer;
	public string clipAnimStart;
	public string clipAnimVictory;
	public string clipAnimFailure;
	public string clipAnimFace;
	public string clipAnimFaceMixing;
	public string clipAnimIdle;
	
	private float clipAnimStartInitSpeed;
	public string boneAnimHead;

	public AnimationSuperBlending superBlending;
	
	public enum STEP {
		starter,
		run,
		animStart,
		animEnd
	};

	public void EndVictory() {
		if (step != STEP.animEnd) {
			step = STEP.animEnd;
			animationPlayer.Play(clipAnimVictory);
			superBlending.Add(animationPlayer[clipAnimFace], 0.3f, boneAnimHead);
		}
	}
	
	public void EndFailure() {
		if (step != STEP.animEnd) {
			step = STEP.animEnd;
			animationPlayer.Play(clipAnimFailure);
			animationPlayer[clipAnimFace].weight = 1;
			animationPlayer[clipAnimFaceMixing].weight = 1;
			// The failure clip is frozen where it stands, with both face layers at full weight.
			animationPlayer[clipAnimFailure].speed = 0;
			superBlending.Add(animationPlayer[clipAnimFace], 1, boneAnimHead);
		}
	}

	public void Init() {
		step = STEP.animStart;
		
		// x follows the ball. y is fixed, and z is offset by the collider's centre.
		shoes.localPosition = new Vector3(ball.transform.localPosition.x,
										  -6.4f - 0.1f,
										  0.15f + shoesCollider.center.z);
		shoes.localEulerAngles = new Vector3(0, 0, -0.1f);

		InstantiateGFX();

		foreach(AnimationState state in animationPlayer) {
			if (state.name == clipAnimStart) {
				// A speed equal to the clip length in seconds makes the clip last one second: a
				// 2.5 s clip at speed 2.5 plays in 1 s.
				clipAnimStartInitSpeed = state.clip.length;
				state.speed = clipAnimStartInitSpeed;
			}
		}
	}

	void Awake () {
		manager = this;

		startRotation = transform.rotation;
		shoesCollider.enabled = false;
		
		shoes.GetComponent<tk2dSprite>().spriteId = StoreManager.getIndSpriteShoeSelected();
	}

	void Start () {
	}

	public void InstantiateGFX() {
		StartCoroutine(this.Coroutine_InstantiateGFX());
	}
	
	/// <summary>
	/// Calls AddPropAt again each frame until it returns an object, then parents that object to the
	/// player.
	/// </summary>
	private IEnumerator Coroutine_InstantiateGFX() {
		GameObject op = null;
		while (op == null) {
			op = GFXManager.manager.AddPropAt("OutcomePlayerFootball", LAYER.button, Vector3.zero, Quaternion.identity);
			yield return null;
		}
		op.transform.parent = this.transform;

		yield return null;
	}
}
