/*
 * Holds the pole-vault tuning values: booster coefficients, runner top speed, bar distance and
 * heights, pole rotation angles and speed, bend rates, torsion and bending limits, unbend time and
 * camera distance, beside its VARIABLES text.
 */
using UnityEngine;

public class PoleVaultVariables : EventVariables
{
	public static PoleVaultVariables manager;
	
	public string VARIABLES;
	
	public float booster1Coef1;
	public float booster1Coef2;
	public float booster2Coef1;
	public float booster2Coef2;
	
	public float runnerMaxSpeed;
	public float distanceBar;
	public float heightBar;
	public float heightPillarsAboveBar;
	
	public float startAngleRotPole;
	public float endAngleRotPole;
	public float angularSpeedRotPole;
	
	public float startBendRatePole;
	public float maxBendRatePole;
	
	public float maxTorsionAngle;
	public float maxFingerDistForBending;
	public float unbendDuration;
	public float coefTorsionAngleToVelocity;
	
	public float cameraMaxYDistWithJumper;
	
	void Awake()
	{
	}
	
	public void Init()
	{
	}
}
