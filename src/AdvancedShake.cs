using UnityEngine;

public class AdvancedShake : MonoBehaviour {
	
	private IRageSpline rageSpline;
	public float minFrameGap;
	public float maxFrameGap;
	public float easing;
	private float currentShakeGap;
	private float timeSinceLastShake;

	// Use this for initialization
	void Awake () 
	{
		rageSpline = GetComponent<RageSpline>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This counts frames, not seconds, so the shake rate depends on frame rate.
		timeSinceLastShake+=1f;
		if (timeSinceLastShake >= currentShakeGap)
				{
				// The next shake waits a random number of frames between minFrameGap and
				// maxFrameGap.
				currentShakeGap = Random.Range(minFrameGap,maxFrameGap);
				timeSinceLastShake = 0;
				for(int i=0; i<rageSpline.PointCount; i++)
				{
				   // Each jitter is relative to the current position, so shakes add up instead of
				   // returning to the first shape. Every z takes point 0's z.
				   rageSpline.SetPoint (i, new Vector3(Random.Range (rageSpline.GetPoint (i).x - easing, rageSpline.GetPoint (i).x + easing), Random.Range (rageSpline.GetPoint (i).y - easing, rageSpline.GetPoint (i).y + easing), rageSpline.GetPoint (0).z));
				   rageSpline.SetControlPoint(i,new Vector3(Random.Range (rageSpline.GetControlPoint (i).PointIn.x - easing, rageSpline.GetControlPoint (i).PointIn.x + easing), Random.Range (rageSpline.GetControlPoint (i).PointIn.y - easing, rageSpline.GetControlPoint (i).PointIn.y + easing), rageSpline.GetPoint (0).z));
				}
				}
	}
}
