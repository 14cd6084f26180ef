/*
 * Holds inspector settings for drawing the hammer field: quads per segment, bounds on the segment
 * count, a start radius and a radius step, a circle count, line thickness, border element length
 * and a line material. It also keeps lists for base elements, elements and border lines.
 * HammerThrowEvent holds a reference to it as field.
 */
using UnityEngine;
using System.Collections.Generic;

public class HammerThrowerFieldManager : MonoBehaviour {
	public static HammerThrowerFieldManager manager;
	public int nQuadsPerSegment;
	public int minNSegments;
	public int maxNSegments;
	public float startRadius;
	public float deltaRadius;
	public float nCircles;
	public float lineThickness;
	public float borderLineElmtLength;
	public Material lineMaterial;
	
	private List<GameObject> listBaseElements;
	private List<GameObject> listElements;
	private GameObject borderLineGO;
	private List<GameObject> listBorderLines;

	void Awake () {
	}

	private void BuildBorderElement() {
	}

	private void BuildBorderLines() {
	}

	private void BuildBaseElement(MeshFilter meshFilter, float radius, int nSegments, float arcAngle, float thickness) {
	}

	private void BuildBaseElements() {
	}

	private void BuildLines() {
	}

	public void Init() {
	}

	public void InstantiateGFX() {
	}
}
