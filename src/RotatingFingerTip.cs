using UnityEngine;

/// <summary>
/// Singleton that moves a finger tip around a circle of radius at the given speed on the GUI
/// camera.
/// </summary>
public class RotatingFingerTip : MonoBehaviour
{
	public static RotatingFingerTip manager;
	public Camera cameraGUI;
	public Transform finger;
	public float radius;
	public float speed;
	
	float angle;
	
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void OnEnable()
	{
	}
	
	void PositionTip()
	{
	}
	
	void Update()
	{
	}
}
