using UnityEngine;

/// <summary>
/// Spins its object at rotSpeed.
/// </summary>
public class RotateAroundAxis : MonoBehaviour
{
	public float rotSpeed;
	
	void Update()
	{
	}
}
