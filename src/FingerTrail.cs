using UnityEngine;

/// <summary>
/// Draws a trail behind the finger, either as a continuous mesh strip or as separate dot effects.
/// </summary>
public class FingerTrail : MonoBehaviour {
	public int shortenTrailEveryN;

	public TYPE type;
	public string dotsPrefabName;
	public float dotsDuration;
	public float dotsSize;
	
	public static FingerTrail manager;
	public Camera cameraGUI;
	public float minDistBetween2Points;
	public int nSegments;
	public float startWidth;
	public MeshFilter filter;
	private int[] meshTriangles;
	public Material lowMaterial;
	public Material highMaterial;
	
	private int nLastFingerPos;
	private int nPtsOnSpline;
	private Vector3[] fingerPositions;
	private Vector3 trailNormal;

	public enum TYPE {
		continuous,
		dots
	};

	void Awake () {
		manager = this;
		// Two triangles per segment between consecutive vertex pairs. With nSegments 10 that gives
		// 9 quads and 54 indices, and nSegments must be at least 1.
		meshTriangles = new int[(nSegments - 1) * 6];
		fingerPositions = new Vector3[nSegments];
		int nMeshTriangles = 0;
		for (int i = 0; i < nSegments - 1; i++) {
			meshTriangles[nMeshTriangles++] = i * 2;
			meshTriangles[nMeshTriangles++] = i * 2 + 1;
			meshTriangles[nMeshTriangles++] = i * 2 + 2;
			meshTriangles[nMeshTriangles++] = i * 2 + 2;
			meshTriangles[nMeshTriangles++] = i * 2 + 1;
			meshTriangles[nMeshTriangles++] = i * 2 + 3;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}

	public void AddPoint(Vector3 pt, Vector3 normal) {
		// if we add a new point, we must spline the last one added
		if (type == TYPE.dots) { 
			{
				GFXManager.manager.AddAnimElAt(dotsPrefabName, true, GFXManager.LAYER.gfx3D, pt, 0.3f, null, true);
			}
		}
		else {
			// Ring index into the last nSegments finger positions, wrapping to 0 after nSegments -
			// 1.
			nLastFingerPos = (nLastFingerPos + 1) % nSegments;
			fingerPositions[nLastFingerPos] = pt;
			if (type == TYPE.continuous) {
				// nPtsOnSpline is capped at nSegments. For the continuous type the mesh is built
				// only when it first reaches 2, the first time two points exist.
				if (nPtsOnSpline < nSegments)
					nPtsOnSpline++;
				if (nPtsOnSpline == 2)
					CreateFingerTrail(normal);
			} else
				CreateFingerTrail(normal);
		}
	}

	private void CreateFingerTrail(Vector3 normal) {
		trailNormal = normal;
		filter.mesh = new Mesh();
		filter.mesh.vertices = new Vector3[2 * nSegments];
		filter.mesh.triangles = meshTriangles;
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilds the strip from the newest point (full width) to the oldest (narrowest); pairs past the oldest
		// point repeat it. Every shortenTrailEveryN frames the oldest point is dropped, down to the newest alone.
		if (type != TYPE.continuous || nPtsOnSpline < 1)
			return;
		Vector3[] vertices = new Vector3[2 * nSegments];
		for (int k = 0; k < nSegments; k++) {
			int n = Mathf.Min(k, nPtsOnSpline - 1);
			int m = Mathf.Max(n, 1);
			Vector3 pt = fingerPositions[(nLastFingerPos - n + nSegments) % nSegments];
			Vector3 dir = fingerPositions[(nLastFingerPos - m + 1 + nSegments) % nSegments] - fingerPositions[(nLastFingerPos - m + nSegments) % nSegments];
			Vector3 side = Vector3.Cross(dir, trailNormal).normalized * (0.5f * startWidth * (nSegments - k) / nSegments);
			vertices[2 * k] = pt + side;
			vertices[2 * k + 1] = pt - side;
		}
		filter.mesh.vertices = vertices;
		if (shortenTrailEveryN > 0 && Time.frameCount % shortenTrailEveryN == 0 && nPtsOnSpline > 1)
			nPtsOnSpline--;
	}
}
