using UnityEngine;

public class HammerThrowHammerOrientation : MonoBehaviour {
	[HideInInspector] public float minPosY;
	
	// Update is called once per frame
	void Update () {
	}
}
