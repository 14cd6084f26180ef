using UnityEngine;
using System.Collections.Generic;

public class GameModesManager : MonoBehaviour {
	public static GameModesManager manager;
	public List<GameMode> listGameModes;
	private Dictionary<GAME_MODES, GameMode> dicoGameModes;
	[HideInInspector] public GAME_MODES currGameMode;

	void Awake () {
	}

	[System.Serializable]
	public class GameMode {
		/// <summary>
		/// Settings for one mode: its text keys, how many events it runs and the points or wins it
		/// needs.
		/// </summary>
		public GAME_MODES gameMode;
		public string modeTitleLANG;
		public string modeDescrLANG;
		public int[] nEvents;
		public int objectivePts;
		public int objectiveVictories;
	}

	public enum GAME_MODES {
		challenge,
		survival,
		singleEvent,
		/// <summary>
		/// none is the value for when no mode is selected.
		/// </summary>
		none
	};
}
