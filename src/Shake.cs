using UnityEngine;

public class Shake : MonoBehaviour {

	private IRageSpline rageSpline;
	private Vector3[] restIn;

	// Use this for initialization
	void Awake () 
	{
		rageSpline = GetComponent<RageSpline>();
		// The in-handles as the spline is made; the shake stays around them.
		restIn = new Vector3[rageSpline.PointCount];
		for(int i=0; i<restIn.Length; i++)
			restIn[i] = rageSpline.GetControlPoint (i).PointIn;
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i=0; i<rageSpline.PointCount; i++)
		{
			// Each in-handle takes a random value within a fifth of its first value around it
			// every frame, with z set to 0.
			rageSpline.SetControlPoint(i,new Vector3(restIn[i].x + Random.Range (-restIn[i].x, restIn[i].x)/5,restIn[i].y + Random.Range (-restIn[i].y/5, restIn[i].y/5),0));
		}
	}
}
