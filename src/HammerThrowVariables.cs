/*
 * Tuning values for the hammer throw, read by the thrower and the camera follow through the static
 * manager that Awake sets.
 */
using UnityEngine;

public class HammerThrowVariables : EventVariables {
	public static HammerThrowVariables manager;
	public string VARIABLES;
	
	#region Boosters
	public float booster1Coef1;
	public float booster1Coef2;
	public float booster2Coef1;
	public float booster2Coef2;
	#endregion
	
	#region Balance Game V3
	/// <summary>
	/// Spin and throw values. Relative speeds are fractions of throwerMaxRotSpeed, and fieldAngle
	/// is the full width of the sector where a landing counts.
	/// </summary>
	public float throwerMaxRotSpeed;
	public float throwerInitRelRotSpeed;
	public float throwerRelRotSpeedDeccRate;
	public float throwerRelRotSpeedMinIncRate;
	public float throwerCoefFingerRotSpeedToRotAcc;
	public float throwerMaxSpeed;
	public float throwerMaxMoveDist;
	public float throwerCoefRotSpeedToSpeed;
	public float minFingerRotRadius;
	public float minFingerRotSpeed;
	public float maxFingerRotSpeed;
	public float coefRotSpeedToHammerSpeed;
	public float fieldAngle;
	public float maxYDistWithHammer;
	#endregion
	
	void Awake() {
		manager = this;
	}

	public void Init() {
		#region Loading default setup, setup1.xml manager.CreateXmlVariablesRecord(setupXMLdefault.text);
		#endregion
	}
}
