/*
 * Holds no state beyond exposing the most recently awakened instance.
 */
using UnityEngine;

public class ScreenRatioManager : MonoBehaviour
{
	static public ScreenRatioManager manager;
		
	void Awake () {
		manager = this;
	}
}
