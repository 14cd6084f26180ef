/*
 * Rope settings: maillon prefab and count, width, end, length factor, segments, material and
 * VectorLine, with a static count of ropes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rope : MonoBehaviour
{
	public GameObject maillonPrefab;
	public int nMaillons;
	public float widthRope;
	
	Transform start;
	public Transform end;
	
	public float kLength;
	
	List<Transform> transfPath;
	
	public int nSegments;
	public Material ropeMaterial;
	
	VectorLine line;
	Transform endMaillon;
	
	int nRope;
	static int nRopes = 0;
}
