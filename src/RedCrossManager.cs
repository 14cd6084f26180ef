/*
 * Holds a static manager field and a disableAtStart flag; Awake is empty.
 */
using UnityEngine;

public class RedCrossManager : MonoBehaviour
{
	public static RedCrossManager manager;
	public bool disableAtStart;
	
	void Awake()
	{
	}
}
