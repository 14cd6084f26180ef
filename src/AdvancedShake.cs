using UnityEngine;

public class AdvancedShake : MonoBehaviour {
	
	private IRageSpline rageSpline;
	public float minFrameGap;
	public float maxFrameGap;
	public float easing;
	private float currentShakeGap;
	private float framesSinceLastShake;
	private Vector3[] restPoints;
	private Vector3[] restIn;

	// Use this for initialization
	void Awake () 
	{
		rageSpline = GetComponent<RageSpline>();
		// The points and in-handles as the spline is made; each shake jitters around them.
		restPoints = new Vector3[rageSpline.PointCount];
		restIn = new Vector3[rageSpline.PointCount];
		for(int i=0; i<restPoints.Length; i++)
		{
			restPoints[i] = rageSpline.GetPoint (i);
			restIn[i] = rageSpline.GetControlPoint (i).PointIn;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This counts frames, not seconds, so the shake rate depends on frame rate.
		framesSinceLastShake+=1f;
		if (framesSinceLastShake >= currentShakeGap)
				{
				// The next shake waits a random number of frames between minFrameGap and
				// maxFrameGap.
				currentShakeGap = Random.Range(minFrameGap,maxFrameGap);
				framesSinceLastShake = 0;
				for(int i=0; i<rageSpline.PointCount; i++)
				{
				   // Each jitter is within easing of the first shape, so shakes do not add up.
				   // Every z takes point 0's z.
				   rageSpline.SetPoint (i, new Vector3(Random.Range (restPoints[i].x - easing, restPoints[i].x + easing), Random.Range (restPoints[i].y - easing, restPoints[i].y + easing), rageSpline.GetPoint (0).z));
				   rageSpline.SetControlPoint(i,new Vector3(Random.Range (restIn[i].x - easing, restIn[i].x + easing), Random.Range (restIn[i].y - easing, restIn[i].y + easing), rageSpline.GetPoint (0).z));
				}
				}
	}
}
