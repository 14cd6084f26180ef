/*
 * Holds the football event's tuning values as inspector fields. Awake registers the component as
 * the static manager that the ball, racket and event read from.
 */
using UnityEngine;

public class FootballVariables : EventVariables {
	/// <summary>
	/// Declares a static manager of its own beside the base class's, and Awake sets it.
	/// </summary>
	public static FootballVariables manager;
	public string VARIABLES;
	
	#region Boosters
	public float booster1Coef1;
	public float booster1Coef2;
	public float booster2Coef1;
	public float booster2Coef2;
	#endregion
	
	public float gravity;
	public float coefDynamicGravity;
	public float speedFeetFollowFinger;
	public float racketLength;
	public float racketRadius;
	public float maxRacketAngle;
	public float distMaxRacketAngleReached;
	public float racketBounciness;
	public float minTimeBetweenTwoJuggles;
	public float ballBounciness;
	public float ballDrag;
	public float ballMaxSpeed;
	public float ballStartSpeed;
	public float ballStartPosXAmp;
	public float ballStartPosY;
	public float ballTimeReset;
	public float limitsBounciness;
	public float matrixOffsetY;
	public float matrixSizeX;
	public float matrixSizeY;
	
	void Awake() {
		manager = this;
	}
}
