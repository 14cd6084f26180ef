using UnityEngine;

public class Shake : MonoBehaviour {

	private IRageSpline rageSpline;

	// Use this for initialization
	void Awake () 
	{
		rageSpline = GetComponent<RageSpline>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i=0; i<rageSpline.PointCount; i++)
		{
			// Random.Range with equal bounds returns that bound. Each in-handle is therefore
			// divided by 5 every frame and shrinks toward zero, with z set to 0.
			rageSpline.SetControlPoint(i,new Vector3(Random.Range (rageSpline.GetControlPoint (i).PointIn.x, rageSpline.GetControlPoint (i).PointIn.x)/5,Random.Range (rageSpline.GetControlPoint (i).PointIn.y/5, rageSpline.GetControlPoint (i).PointIn.y/5),0));
		}
	}
}
