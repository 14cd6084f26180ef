/*
 * Awake indexes the inspector's game modes by their GAME_MODES value and sets the current mode to
 * none until a session starts. Each mode holds its event counts per level and the points and
 * victories that win it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameModesManager : MonoBehaviour {
	public static GameModesManager manager;
	public List<GameMode> listGameModes;
	internal Dictionary<GAME_MODES, GameMode> dicoGameModes;
	[HideInInspector] public GAME_MODES currGameMode;

	void Awake () {
		manager = this;
		dicoGameModes = new Dictionary<GAME_MODES, GameMode>();
		foreach (GameMode gameMode in listGameModes)
			dicoGameModes.Add(gameMode.gameMode, gameMode);
		currGameMode = GAME_MODES.none;
	}

	[System.Serializable]
	public class GameMode {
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
		none,
		four
	};
}
