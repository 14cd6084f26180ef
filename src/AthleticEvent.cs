using UnityEngine;
using System.Collections;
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
	internal Camera cameraGUI;
	[HideInInspector]
	public GameObject cameraAnimGO;
	[HideInInspector]
	public bool timeOut;
	[HideInInspector]
	public bool eventFinished;
	internal bool gfxHasBeenInstantiated;
	GameObject limitedTimeCountDownGO;
	Dictionary<string, AudioSource> dicoAudios;
	public bool shouldListenAndroidBackButton;
	public bool shouldPauseInPhoneCall;
	internal tk2dTweenManager animGUI;
	internal tk2dTweenManager animGFX3D;
	internal tk2dUIItem m_CanvasHUD;
	internal Battery battery = new Battery();
	internal SoundsManager soundsManager;
	internal LangManager langManager;
	/// <summary>
	/// The event's final performance and success, as the event records them.
	/// </summary>
	public AthleticEventsSetup.Result result = new AthleticEventsSetup.Result();
	[HideInInspector]
	public bool isStopped;
	[HideInInspector]
	public bool beginEvent;
	public Chrono clock = new Chrono();
	internal vp_GUIManager guiManager;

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
		timeOut = false;
		eventFinished = false;
		isStopped = false;
		beginEvent = false;
		ThrowGO(0, startChrono);
	}

	internal void InstantiateBubbles(Transform parent, Vector3 localPos, Vector3 localEuler) {
	}

	internal virtual void InstantiateBooster() {
	}

	internal virtual void ActionIsOver() {
		PlayerHasFinishedEvent(true);
	}

	internal virtual void SomeActionToPerformWhenTimeOut() {
	}

	internal virtual void TimeIsOut() {
		timeOut = true;
		SomeActionToPerformWhenTimeOut();
		EventIsOverTimeOut();
	}

	/// <summary>
	/// The objective is reached at or below it for a time, at or above it otherwise; a time record
	/// is beaten below the personal record, any other above it.
	/// </summary>
	public virtual void PlayerHasFinishedEvent(bool displayFinish) {
		eventFinished = true;
		float performance = result.performance;
		if (eventSetup.recordType == AthleticEventsSetup.RECORD.time)
			EventIsOverFinished(performance, performance <= objective, persoRecord == 0 || performance < persoRecord);
		else
			EventIsOverFinished(performance, performance >= objective, performance > persoRecord);
	}

	public void InstantiateObjectiveReachedParticles() {
	}

	/// <summary>
	/// A time-out keeps what the event recorded in result.
	/// </summary>
	internal void EventIsOverTimeOut() {
		EventIsOverFinished(result.performance, result.success, result.recordBeaten);
	}

	internal void EventIsOverFinished(float performance, bool objectiveReached, bool recordBeaten) {
		step = STEP.over;
		isStopped = true;
		GameManager.manager.EventIsOver(performance, objectiveReached, recordBeaten);
	}

	public virtual void MediaManagerIsReady() {
	}

	/// <summary>
	/// By default it is thrown at once and starts the chrono.
	/// </summary>
	internal void ThrowGO(float delay = 0, bool startChrono = true) {
		if (delay > 0) {
			vp_Timer.In(delay, delegate() { ThrowGO(0, startChrono); });
			return;
		}
		beginEvent = true;
		if (startChrono && objectiveSetup != null && objectiveSetup.limitedTime > 0)
			ThrowLimitedTimeCountDown();
	}

	/// <summary>
	/// Shows the seconds left at the event's countdown position (left, middle or right) and calls
	/// TimeIsOut at zero unless the event has stopped before.
	/// </summary>
	internal void ThrowLimitedTimeCountDown() {
		limitedTimeCountDownGO = new GameObject("LimitedTimeCountDown");
		limitedTimeCountDownGO.transform.position = new Vector3(0.1f + 0.4f * (int)eventSetup.countdownPosition, 0.9f, 0);
		StartCoroutine(LimitedTimeCountDown(limitedTimeCountDownGO.AddComponent<GUIText>()));
	}

	IEnumerator LimitedTimeCountDown(GUIText guiText) {
		for (int seconds = Mathf.CeilToInt(objectiveSetup.limitedTime); seconds > 0 && !isStopped; seconds--) {
			guiText.text = seconds.ToString();
			yield return new WaitForSeconds(1);
		}
		if (!isStopped) {
			guiText.text = "0";
			TimeIsOut();
		}
	}

	public void Awake() {
		manager = this;
	}

	/// <summary>
	/// Takes the event in play from GameManager: its level, the objective of that level (raised by
	/// objectiveIncrementAboveGold for each level above the last, within minObjective and
	/// maxObjective) and the personal record.
	/// </summary>
	void Start() {
		guiManager = vp_GUIManager.instance;
		eventSetup = GameManager.manager.listChainEvents[GameManager.manager.indexCurrEvent];
		level = eventSetup.level;
		int nObjectives = eventSetup.listObjectiveSetups.Count;
		objectiveSetup = eventSetup.listObjectiveSetups[Mathf.Min(level, nObjectives) - 1];
		objective = Mathf.Clamp(objectiveSetup.objective + eventSetup.objectiveIncrementAboveGold * Mathf.Max(0, level - nObjectives), eventSetup.minObjective, eventSetup.maxObjective);
		persoRecord = eventSetup.persoRecord;
	}

	/// <summary>
	/// Invoked by name (FootballEvent repeats it every 5 s): logs the frame rate FpsCounter measures.
	/// </summary>
	void CheckFPS() {
		Debug.Log("CheckFPS: " + FpsCounter.fps.ToString("F1") + " fps");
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

	/// <summary>
	/// The event's phase: end once the attempt is finished (the event's objects then go idle), over
	/// once the result is handed on.
	/// </summary>
	public enum STEP {
		play,
		tutorial,
		end,
		over
	}
	[HideInInspector]
	public STEP step;

	public enum TYPE_CURRENT_BOOSTER {
		none,
		booster_1,
		booster_2
	}
	[HideInInspector]
	public TYPE_CURRENT_BOOSTER typeCurrentBooster;
	[HideInInspector]
	public GameObject currBooster;
	internal GameObject contextEventGO;

	[HideInInspector]
	public bool isPlayingTutorial;

	/// <summary>
	/// Taps per second; at MAX_TAP_FREQUENCY_TO_ACCELERATE and above, a run gets its full speed.
	/// </summary>
	[HideInInspector]
	public float currentTapFrequency;
	public const float MAX_TAP_FREQUENCY_TO_ACCELERATE = 8;

	/// <summary>
	/// The gauge on the HUD screen that ComputeGaugeLayout builds.
	/// </summary>
	[HideInInspector]
	public GaugeLayout gaugeLayout;
	string instructionName;
	float instructionEndTime;

	/// <summary>
	/// Ends the attempt: the event gives its result, then the step is end.
	/// </summary>
	public void StepEnd() {
		ActionIsOver();
		step = STEP.end;
	}

	/// <summary>
	/// Shows the HUD screen media and takes its gauge gaugeName. The other values are the gauge's fill
	/// and look, and are not read.
	/// </summary>
	internal void ComputeGaugeLayout(string screenMedia, string gaugeName, bool flag1, bool flag2, int nSteps, float startRatio, float maxRatio, Color fillColor, Color backColor, bool flag3) {
		GameObject screenGO = (GameObject)Instantiate(MediaManager.manager.GetMedia(screenMedia));
		gaugeLayout = new GaugeLayout();
		gaugeLayout.gaugeGO = screenGO.FindInChildren(gaugeName);
	}

	/// <summary>
	/// Writes the score on the gauge's label.
	/// </summary>
	public void SetupScoreToDisplayGauge(float score) {
		gaugeLayout.gaugeGO.GetComponentInChildren<TextMesh>().text = Mathf.FloorToInt(score).ToString();
	}

	/// <summary>
	/// Shows the instruction box of that name for appear + stay + disappear seconds; priority and
	/// delay are not read.
	/// </summary>
	public void DisplayInstruction(string name, int priority, float delay, float appear, float stay, float disappear, Instruction.WHERE where) {
		instructionName = name;
		instructionEndTime = Time.time + appear + stay + disappear;
		Debug.Log("instruction: " + name);
	}

	public bool InstructionIsOn(string name) {
		return instructionName == name && Time.time < instructionEndTime;
	}

	public void HideInstruction() {
		instructionName = null;
	}
}
