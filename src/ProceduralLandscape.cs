/*
 * Builds a terrain line on a spline from pointCount points spread between startX and startX2, with
 * random or slope-following heights bounded by minY and maxY. The terrain is rebuilt further right
 * each time the camera nears its end. A background copy is raised by backgroundHeight and gets no
 * new collider. GameOver stops the rebuilding.
 */
using System;
using UnityEngine;

public class ProceduralLandscape : MonoBehaviour {
	public bool background;
	public float backgroundHeight;
	public int pointCount;
	public float startX;
	public float startX2;
	public float minY;
	public float maxY;
	public float curSteepness;
	public float steepness;
	private float pointGapWidth;
	private IRageSpline rageSpline;
	public Camera cam;
	private bool isGameOver = false;
	
	// Use this for initialization
	void Start () {

		rageSpline = GetComponent<RageSpline>();
		// Initialize landscape.
		if (background == false) {
			// Only the foreground turns its polygon collider on before the first build.
			gameObject.GetComponent<PolygonCollider2D>().enabled = true;
				}
				CreateNewLandscape ();
	}
	
	public void CreateNewLandscape ()
	{
		// Remove all points.
			while (rageSpline.PointCount > 0)
				rageSpline.RemovePoint (rageSpline.PointCount - 1);

		// Handle starting point.
		if (background == false)
						rageSpline.InsertPoint (0, new Vector3 (startX, UnityEngine.Random.Range (minY, maxY), cam.transform.position.z - 6f));
				else
						rageSpline.InsertPoint (0, new Vector3 (startX, UnityEngine.Random.Range (minY, maxY)+backgroundHeight, cam.transform.position.z - 6f));

		// Handle other points.
		pointGapWidth = Math.Abs (startX2 - startX) / (pointCount - 2f);
		// Example: pointCount 10, startX 0 and startX2 16 give a gap of 16 / 8 = 2, so the inner
		// points sit at x 2 to 16 and the end point sits at 16 too.
		for (int currentPoint = 1; currentPoint < pointCount-1; currentPoint++) {

			// Create x and y values.
			float nextX = startX + pointGapWidth*currentPoint;
			float nextY = UnityEngine.Random.Range (minY, maxY);
						steepness = curSteepness;

						// A nonzero slope sets each y from the previous point's height without the
						// background lift, plus curSteepness, so the random y above is dropped.
						// The result is then clamped to minY + 1 and maxY − 1.
						if (curSteepness != 0)
								nextY = (rageSpline.GetPoint (currentPoint - 1).y - (background ? backgroundHeight : 0) + curSteepness);
			
			// Add control points and point.
						if (background == false)
								rageSpline.InsertPoint (currentPoint, new Vector3 (nextX, Math.Max (Mathf.Min (nextY, maxY-1), minY+1), cam.transform.position.z - 6f));
						else
								rageSpline.InsertPoint (currentPoint, new Vector3 (nextX, Math.Max (Mathf.Min (nextY, maxY-1), minY+1)+backgroundHeight, cam.transform.position.z - 6f));

		}
		
		// Handle ending point.
		if (background == false)
						rageSpline.InsertPoint (pointCount - 1, new Vector3 (startX2, UnityEngine.Random.Range (minY, maxY), cam.transform.position.z - 6f));
				else
						rageSpline.InsertPoint (pointCount - 1, new Vector3 (startX2, UnityEngine.Random.Range (minY, maxY)+backgroundHeight, cam.transform.position.z - 6f));
			}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		// A rebuild starts once the camera is less than half a gap before the last point.
		if (isGameOver == false && cam.transform.position.x > startX2-pointGapWidth/2) {
				
				Destroy(gameObject.GetComponent<PolygonCollider2D>());
			
			// The new stretch starts where the old one ended and reaches 25 units past the camera.
			startX = startX2;
			
			startX2 = cam.transform.position.x + 25;
			
			CreateNewLandscape ();
			// A fresh collider is added only in the foreground, after the points are rebuilt.
			if (background == false)
				gameObject.AddComponent<PolygonCollider2D>();
			
		} // ENDIF
		
	}

	/// <summary>
	/// After a crash the terrain is no longer rebuilt.
	/// </summary>
	public void GameOver()
	{
		isGameOver = true;
	}
}
