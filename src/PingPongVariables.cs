/*
 * Holds the ping-pong tuning values. Awake registers the singleton that the manager and rackets
 * read from. Init writes the current value of each numeric or boolean field named in VARIABLES
 * into that text, then passes the text to Json.ApplyStringOnObject for this object.
 */
using UnityEngine;

public class PingPongVariables : EventVariables
{
	public static PingPongVariables manager;
	
	public string VARIABLES;
	
	public float booster1Coef1;
	public float booster1Coef2;
	public float booster2Coef1;
	public float booster2Coef2;
	
	public float nMinEnemyPositions;
	public float nMaxEnemyPositions;
	public float minEnemyDist;
	public float maxEnemyDist;	
	
	public float minBallMvtTime;
	public float maxBallMvtTime;
	
	public float minFingerVertSpeedToHit1;
	public float minFingerVertSpeedToHit2;
	
	public float minFingerVertDistToHit;
	
	// speed of the racket reation
	public float coefSpeedRacketFollowFinger;
	
	void Awake()
	{
		manager = this;
	}
	
	public void Init()
	{
		// apply local values ( debug only ) and put them into the hashtable field "variables"
		foreach (System.Reflection.FieldInfo item in GetType().GetFields())
        {
			// Contains and IndexOf match substrings, so the first occurrence of the name in the
			// text is the one edited.
			if(VARIABLES.Contains(item.Name))
			{
				object value = null;
				
				// Only float, int and bool fields are written; all others, VARIABLES itself
				// included, are skipped.
				if(item.FieldType == typeof(float)) value = (float)item.GetValue(this);
				else if (item.FieldType == typeof(int)) value = (int)item.GetValue(this);
				else if (item.FieldType == typeof(bool)) value = (bool)item.GetValue(this);
				else continue;
				
				// 1 - find the variable name 
				int startIndex = VARIABLES.IndexOf(item.Name) + item.Name.Length;
				
				// 2 - assess the type (float value)
				int varVsLocalVarIndex = VARIABLES.IndexOf(" = ", startIndex);
				int varVsLocalVarLength = 3;
				// The separator is " = ", or "-> " when none follows; an entry with neither
				// separator is left as it was.
				if(varVsLocalVarIndex == -1)
				{
					varVsLocalVarIndex = VARIABLES.IndexOf("-> ", startIndex);
					varVsLocalVarLength = 3;
				}
				
				if(varVsLocalVarIndex != -1)
				{
					// Text between the name and the separator is kept only for a // comment, which
					// is put back after the new value.
					string comment = VARIABLES.Substring(startIndex, varVsLocalVarIndex - startIndex);
					
					int commentStartIndex = comment.IndexOf("//");
					if(commentStartIndex != -1)
					{
						comment = comment.Substring(commentStartIndex + 3);
					}
					else
						comment = "";
					
					VARIABLES = VARIABLES.Remove(startIndex, varVsLocalVarIndex - startIndex);
					int newStartIndex = startIndex + varVsLocalVarLength;
					VARIABLES = VARIABLES.Insert(newStartIndex, " "+value.ToString());
					
					if(comment.Length > 0)
						VARIABLES = VARIABLES.Insert(newStartIndex + value.ToString().Length + 1, " // "+comment);
				}
			}
		}
		
		// Runs after the loop, so it reads the edited text.
		Json.ApplyStringOnObject(VARIABLES, PingPongVariables.manager);
	}
}
