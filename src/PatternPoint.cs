/*
 * Marks a collider as a touchable pattern point for PatternManager's raycast.
 */
using UnityEngine;

public class PatternPoint : MonoBehaviour
{
	public Camera cameraGUI;
	public int index;
	
	void Start ()
	{
	
	}


	void Update ()
	{
	
	}
}
