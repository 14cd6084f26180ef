using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Abstract base for each event. Subclasses such as BMXEvent override InitEvent and the other
/// virtual hooks.
/// </summary>
public abstract class AthleticEvent : MonoBehaviour {
	/// <summary>
	/// Typed as the base, so callers reach the active event without knowing its subclass.
	/// </summary>
	public static AthleticEvent manager;
	internal AthleticEventsSetup.EventSetup eventSetup;
	internal AthleticEventsSetup.ObjectiveSetup objectiveSetup;
	internal float persoRecord;
	internal int level;
	internal float objective;
	public BackgroundManager backgroundManager;
	public bool musicManageLoop;
	public bool musicLoop;
	public float musicTimeFadeInOut;
	public float musicMaxVolume;
	public string bullesParentName;
	AudioSource musicAudio;
	Camera cameraGUI;
	[HideInInspector]
	public GameObject cameraAnimGO;
	[HideInInspector]
	public bool timeOut;
	[HideInInspector]
	public bool eventFinished;
	internal bool gfxHasBeenInstantiated;
	GameObject limitedTimeCountDownGO;
	Dictionary<string, AudioSource> dicoAudios;

	/// <summary>
	/// Unity may call OnGUI several times per frame.
	/// </summary>
	public void OnGUI() {
	}

	void StartMusic() {
	}

	void StopMusic() {
	}

	/// <summary>
	/// Overrides call this base first, then reset their own state.
	/// </summary>
	internal virtual void InitEvent(bool startChrono) {
	}

	internal void InstantiateBubbles(Transform parent, Vector3 localPos, Vector3 localEuler) {
	}

	internal virtual void InstantiateBooster() {
	}

	internal virtual void ActionIsOver() {
	}

	internal virtual void SomeActionToPerformWhenTimeOut() {
	}

	internal virtual void TimeIsOut() {
	}

	public virtual void PlayerHasFinishedEvent(bool displayFinish) {
	}

	public void InstantiateObjectiveReachedParticles() {
	}

	internal void EventIsOverTimeOut() {
	}

	internal void EventIsOverFinished(float performance, bool objectiveReached, bool recordBeaten) {
	}

	public virtual void MediaManagerIsReady() {
	}

	/// <summary>
	/// By default it is thrown at once and starts the chrono.
	/// </summary>
	internal void ThrowGO(float delay = 0, bool startChrono = true) {
	}

	internal void ThrowLimitedTimeCountDown() {
	}

	public void Awake() {
	}

	void Start() {
	}

	public virtual void Update() {
	}

	public virtual void StartPenalty() {
	}

	public virtual void StopPenalty() {
	}

	public void StopSound(string sndName) {
	}

	public void PlaySound(string sndName, float delay = 0, bool keep = false) {
	}

	/// <summary>
	/// This overload takes the clip directly; the string overload looks sounds up by name.
	/// </summary>
	public void PlaySound(AudioClip clip, float delay = 0, bool keep = false) {
	}
}
