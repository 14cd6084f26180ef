/*
 * Base component for an event's tunable variables. It holds a static manager, GUI styles, and a
 * list of setups, each with a dictionary of named variables that carry a value and bounds. awake
 * fills the list with nSetups empty setups. InitSetups passes the text of setupXMLdefault to
 * CreateXmlVariablesRecord.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class EventVariables : MonoBehaviour {
	public static EventVariables manager;
	public string eventName;
	public int nSetups;
	public TextAsset setupXMLdefault;
	public GUIStyle guiStyleAreas;
	public GUIStyle guiStyleTextes;
	public GUIStyle guiStyleRedText;
	public GUISkin guiSkinScrollView;
	
	public List<Setup> listSetups; // <Variable>
	private int indexCurrSetup;
	private int indexCopySetup;
	private bool showSetup;
	
	/// <summary>
	/// Lowercase awake is not one of Unity's messages, so it runs only when called. It appends to
	/// listSetups, which must already exist, and every call adds nSetups more setups.
	/// </summary>
	internal void awake() {		
		indexCurrSetup = 0;
		for (int i = 0; i < nSetups; i++)
			listSetups.Add(new Setup());
	}
	
	internal void AffectVariables(int indexSetup) {

	}
	internal void SaveSetup(int indexSetup) {

	}
	
	internal void LoadSetup(int indexSetup) {

	}

	internal void InitSetups() {
		#region VARIABLES

		#region Loading default setup, setup1.xml
		CreateXmlVariablesRecord(setupXMLdefault.text);
		#endregion
		
		#endregion
	}
	
	/// <summary>
	/// A named value with its bounds. Note that the constructor takes min and max before value.
	/// </summary>
	public class Variable {
		public string name;
		public float value;
		public float min;
		public float max;
		
		public Variable(string name, float min, float max, float value) {
			this.name   = name;
			this.min    = min;
			this.max    = max;
			this.value  = value;
		}
	}
	
	[Serializable]
	public class Setup {
		public Dictionary<string, Variable> dicoVariables;
		public bool setupNotSavedYet;
	}
};
