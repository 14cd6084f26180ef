/*
 * Reads the setups of athletic events from an XML text asset at Awake and keeps them in a list and
 * in a dictionary keyed by event name. Each event setup carries names, scene, orientation, record
 * type, countdown position, objective bounds and a list of per-level objective setups. Result
 * holds the outcome of one event and ResultSession the outcome of a session. Media availability
 * can then be flagged for one event by name or for all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AthleticEventsSetup : MonoBehaviour {
	public List<EventSetup> listEventSetups;
	/// <summary>
	/// Holds the same objects as listEventSetups, keyed by eventName; it is created only when the
	/// XML lists at least one event.
	/// </summary>
	Dictionary<string,EventSetup> dicoEventSetups;
	public int nRefPoints;
	public TextAsset xmlAthleticEventsSetup;

	public static AthleticEventsSetup manager;
	/// <summary>
	/// Values put into the media request's placeholders %StackNumber, %EventNumber, %SubEventNumber and
	/// %LevelIndex.
	/// </summary>
	public static int STACK_NUMBER;
	public static int EVENT_NUMBER;
	public static int SUB_EVENT_NUMBER;
	public static int LEVEL_INDEX;

	public class ResultSession
	{
		public GameModesManager.GAME_MODES gameMode;
		public bool victoryReached;
		public int totalPoints;
		public bool recordBeaten;
		public int nEvents;
		public int nVictories;
		public int nBronzeVictories;
		public int nSilverVictories;
		public int nGoldVictories;
		public int level;
		public AthleticEventsSetup.EventSetup singleEventSetup;
		public int medal;
		/// <summary>
		/// Only an alias of victoryReached.
		/// </summary>
		public bool success { get { return victoryReached; } }
	}
	
	public class Result
	{
		public int level;
		public float performance;
		public bool recordBeaten;
		public int recordBeatenPts;
		public float objective;
		public bool objectiveReached;
		public int objectiveFirstTimePts;
		public int objectivePts;
		public float bonus;
		public int bonusPts;
		public int credits;
		/// <summary>
		/// 1 bronze, 2 silver, 3 gold.
		/// </summary>
		public int medal;
		/// <summary>
		/// Only an alias of objectiveReached.
		/// </summary>
		public bool success { get { return objectiveReached; } }

		/// <summary>
		/// Only performance and objectiveReached change; points, medal and record fields keep their
		/// previous values.
		/// </summary>
		public void Set(float performance, bool success) {
			this.performance = performance;
			objectiveReached = success;
		}
	}

	/// <summary>
	/// AthleticEvent counts a lower performance as better for time, and a higher one for distance
	/// and cardinal.
	/// </summary>
	public enum RECORD
	{
		time,
		distance,
		cardinal
	}

	/// <summary>
	/// AthleticEvent places the countdown at x = 0.1 + 0.4 × index, so left is 0.1, middle 0.5 and
	/// right 0.9.
	/// </summary>
	public enum COUNTDOWNPOS
	{
		left,
		middle,
		right
	}

	/// <summary>
	/// One entry per level; AthleticEvent takes entry min(level, count) − 1, so levels past the
	/// list reuse the last entry.
	/// </summary>
	[System.Serializable]
	public class ObjectiveSetup : System.Object
	{
		public float limitedTime;
		public float objective;
		public int ptsIfObjectiveReached;
		public int ptsIfObjectiveReachedFirstTime;
		public int ptsIfObjectiveNotReached;
		public float param1;
		public float param2;
		public float param3;
	}

	[System.Serializable]
	public class EventSetup : System.Object
	{
		public string eventName;
		public string friendlyNameLANGID;
		public string descriptionLANGID;
		public string sceneName;

		/// <summary>
		/// These fields are set while running, not from the XML.
		/// </summary>
		[HideInInspector]
		public AssetBundle mediaAssetBundle;
		[HideInInspector]
		public bool mediaAssetBundleIsAvailable;
		[HideInInspector]
		public int level;
		/// <summary>
		/// The best performance so far, and the highest level whose objective was reached.
		/// </summary>
		[HideInInspector]
		public float persoRecord;
		[HideInInspector]
		public int levelReached;

		public bool mediaIsInResources;
		public ScreenOrientation screenOrientation;
		public RECORD recordType;
		public GameObject logoPrefab;
		public GameObject cameraStartAnimGOPrefab;
		public List<ObjectiveSetup> listObjectiveSetups;
		/// <summary>
		/// Example: with 3 objective setups at level 5, the objective is the third entry's
		/// objective plus 2 × this increment, clamped to minObjective and maxObjective.
		/// </summary>
		public float objectiveIncrementAboveGold;
		public float minObjective;
		public float maxObjective;
		public float refBestRecord;
		public int ptsIfPersonalRecordBeaten;
		public COUNTDOWNPOS countdownPosition;
	}

	void Awake()
	{
		manager = this;
		// A missing asset gives an empty string, which ImportSetup handles as no settings.
		ImportSetup(xmlAthleticEventsSetup != null ? xmlAthleticEventsSetup.text : "");
	}
	
	void ImportSetup(string xml)
	{
		// Empty text logs a warning and leaves the list and dictionary as they were.
		if (xml == "") 
		{
			Debug.LogWarning("AthleticEventsSetup: XML settings in event is EMPTY");
			return;
		}
		
		QXmlManager xMgr = new QXmlManager(xml);
		
		//Events
		EventSetup eventSetup;
		int nEvents = UtilsXml.GetNumChildren(xMgr, "events");
		// With no events, nothing is replaced, so inspector values of listEventSetups remain.
		if(nEvents > 0)
		{
			listEventSetups = new List<EventSetup>();
			dicoEventSetups = new Dictionary<string, EventSetup>();
			int iEvent;
			for(iEvent=0; iEvent<nEvents; iEvent++)
			{
				eventSetup = new EventSetup();
				// Attributes are read by paths of the form events|event{i}.attribute, so each
				// event is addressed by its index.
				eventSetup.eventName = xMgr.GetString("events|event" + iEvent + ".name");
				eventSetup.friendlyNameLANGID = xMgr.GetString("events|event" + iEvent + ".friendlyNameLangID");
				eventSetup.descriptionLANGID = xMgr.GetString("events|event" + iEvent + ".descriptionLangID");
				eventSetup.sceneName = xMgr.GetString("events|event" + iEvent + ".sceneName");  
				eventSetup.screenOrientation = UtilsString.ToEnum<ScreenOrientation>(xMgr.GetString("events|event" + iEvent + ".screenOrientation"));
				eventSetup.recordType = UtilsString.ToEnum<RECORD>(xMgr.GetString("events|event" + iEvent + ".recordType"));
				eventSetup.countdownPosition = UtilsString.ToEnum<COUNTDOWNPOS>(xMgr.GetString("events|event" + iEvent + ".countDownPosition"));
				eventSetup.listObjectiveSetups = new List<ObjectiveSetup>();
				ObjectiveSetup objectiveSetup;
				// The objectives of event i come from a separate node objectives{i}; each child
				// becomes one ObjectiveSetup in document order.
				int nObjectiveSetups = UtilsXml.GetNumChildren(xMgr, "objectives" + iEvent);
				if(nObjectiveSetups > 0)
				{
					foreach(XMLNode xObjective in xMgr.GetNode("objectives" + iEvent).Childs)
					{
						objectiveSetup = new ObjectiveSetup();
						objectiveSetup.limitedTime = xObjective.GetFloat("limitedTime");
						objectiveSetup.objective = xObjective.GetFloat("objective");
						objectiveSetup.ptsIfObjectiveReached = xObjective.GetInt("ptsIfObjectiveReached");
						objectiveSetup.ptsIfObjectiveReachedFirstTime = xObjective.GetInt("ptsIfObjectiveReachedFirstTime");
						objectiveSetup.ptsIfObjectiveNotReached = xObjective.GetInt("ptsIfObjectiveNotReached");
						objectiveSetup.param1 = xObjective.GetFloat("param1");
						objectiveSetup.param2 = xObjective.GetFloat("param2");
						objectiveSetup.param3 = xObjective.GetFloat("param3");
						eventSetup.listObjectiveSetups.Add(objectiveSetup);
					}
				}
				// The XML attributes are named objectiveMin and objectiveMax, not minObjective and
				// maxObjective.
				eventSetup.objectiveIncrementAboveGold = xMgr.GetFloat("events|event" + iEvent + ".objectiveIncrementAboveGold");
				eventSetup.minObjective = xMgr.GetFloat("events|event" + iEvent + ".objectiveMin");
				eventSetup.maxObjective = xMgr.GetFloat("events|event" + iEvent + ".objectiveMax");
				eventSetup.refBestRecord = xMgr.GetFloat("events|event" + iEvent + ".refBestRecord");
				eventSetup.ptsIfPersonalRecordBeaten = xMgr.GetInt("events|event" + iEvent + ".ptsIfPersonalRecordBeaten");
				listEventSetups.Add(eventSetup);
				// Dictionary.Add throws ArgumentException on a repeated eventName, after that
				// event is already in the list, which ends the import there.
				dicoEventSetups.Add(eventSetup.eventName, eventSetup);
			}
		}
	}
	
	public void SetEventMediaAvailability(string eventName, bool availability)
	{
		// An unknown name throws KeyNotFoundException.
		dicoEventSetups[eventName].mediaAssetBundleIsAvailable = availability;
	}

	public void SetAllEventsMediaAvailability(bool availability)
	{
		int iEventSetup;
		for(iEventSetup=0; iEventSetup<listEventSetups.Count; iEventSetup++)
		{
			listEventSetups[iEventSetup].mediaAssetBundleIsAvailable = availability;
		}
	}
}
