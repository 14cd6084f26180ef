using UnityEngine;

/// <summary>
/// Tracks the playing finger and gives its current signed speed in pixels per second, from the
/// first touch or else from the held mouse; up is a positive vertical speed. Zero when nothing moves.
/// </summary>
public class LeapManagerPingPong : MonoBehaviour
{
	public static LeapManagerPingPong manager;
	
	public float fingerSpeedVertical;
	public float fingerSpeedHorizontal;
	
	Vector2 lastFingerPos;
	
	void Awake()
	{
		manager = this;
	}
	
	void Update()
	{
		Vector2 pos;
		bool began;
		if(Input.touchCount > 0)
		{
			pos = Input.GetTouch(0).position;
			began = Input.GetTouch(0).phase == TouchPhase.Began;
		}
		else if(Input.GetMouseButton(0))
		{
			pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			began = Input.GetMouseButtonDown(0);
		}
		else
		{
			fingerSpeedVertical = 0;
			fingerSpeedHorizontal = 0;
			return;
		}
		
		if(began)
			lastFingerPos = pos;
		fingerSpeedHorizontal = (pos.x - lastFingerPos.x) / Time.deltaTime;
		fingerSpeedVertical = (pos.y - lastFingerPos.y) / Time.deltaTime;
		lastFingerPos = pos;
	}
}
