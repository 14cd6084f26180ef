/*
 * Mixes extra animation states over a model's Animation through a single manager instance, each
 * limited to one bone subtree, and declares clip blends driven by a finger position.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSuperBlending : MonoBehaviour {
	public static AnimationSuperBlending manager;
	[HideInInspector]
	public bool screenHasBeenTouchedAtLeastOnce;
	Animation animation;
	public GameObject fingerWave;
	/// <summary>
	/// Each ANIMBLEND pairs a clip with a normalized time and a blend factor.
	/// </summary>
	List<ANIMBLEND> listAnimBlends;
	List<ANIMBLEND> previousListAnimBlends;
	public Camera camera;
	public Camera cameraGUI;
	public string clipToPlay;
	public string clipIdle;
	public float speedBlendIdle;
	float coefBlendIdle;
	public bool debug;
	public Material materialCubeDebug;

	public class ANIMBLEND {
		public string clipToPlay;
		public int logPosLinear;
		public float normalizedTime;
		public float blendFactor;

		public ANIMBLEND() {
		}

		public ANIMBLEND(ANIMBLEND animBlend) {
		}
	}

	void Awake() {
		// Add reads the cached Animation, so it can only be used once this Awake has run.
		manager = this;
		animation = GetComponent<Animation>();
	}

	/// <summary>
	/// Plays state over the current clips at the given weight, on the bone named boneName and its children only.
	/// </summary>
	public void Add(AnimationState state, float weight, string boneName) {
		// The state then drives only the bone found by name and the bones below it.
		state.AddMixingTransform(animation.transform.FindInChildren(boneName));
		// Layer 1 takes its weight before layer 0, so the state blends over the base clips instead
		// of sharing their weight.
		state.layer = 1;
		state.weight = weight;
		state.enabled = true;
	}

	void Start() {
	}

	public void Stop() {
	}

	public void Init(Animation animation) {
	}

	void ComputeAnimBlends(Vector3 worldFingerPos) {
	}

	void Update() {
	}
}
