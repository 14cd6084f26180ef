/*
 * Settings for a BMX landscape drawn through IRageSpline: flags, point count and spacing, start x
 * values, height range, steepness, camera and texture offset step.
 */
using UnityEngine;

public class ProceduralLandscapeBMX : MonoBehaviour
{
	public Transform departFlag;
	public Transform arrivalFlag;
	public bool background;
	public float backgroundHeight;
	public int pointCount;
	public float startX;
	public float startX2;
	public float minY;
	public float maxY;
	public float curSteepness;
	public float steepness;
	public Camera cam;
	
	float pointGapWidth;
	IRageSpline rageSpline;
	
	public float deltaTextureOffsetX;
	public float textureOffSetX;
	
	int nNewPoints;
}
