// Stand-in for the RageSpline plug-in: a list of points with in-handles, with only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spline's points, each with an in-handle.
/// </summary>
public interface IRageSpline {
	int PointCount { get; }
	void RemovePoint(int index);
	void InsertPoint(int index, Vector3 position);
	Vector3 GetPoint(int index);
	void SetPoint(int index, Vector3 position);
	void SetControlPoint(int index, Vector3 pointIn);
	RageSpline.ControlPoint GetControlPoint(int index);
}

public class RageSpline : MonoBehaviour, IRageSpline {
	/// <summary>
	/// A point's handle: PointIn is its in-handle.
	/// </summary>
	public struct ControlPoint {
		public Vector3 PointIn;
	}

	List<Vector3> points = new List<Vector3>();
	List<Vector3> pointsIn = new List<Vector3>();

	public int PointCount {
		get { return points.Count; }
	}

	public void RemovePoint(int index) {
		points.RemoveAt(index);
		pointsIn.RemoveAt(index);
	}

	public void InsertPoint(int index, Vector3 position) {
		points.Insert(index, position);
		pointsIn.Insert(index, Vector3.zero);
	}

	public Vector3 GetPoint(int index) {
		return points[index];
	}

	public void SetPoint(int index, Vector3 position) {
		points[index] = position;
	}

	public void SetControlPoint(int index, Vector3 pointIn) {
		pointsIn[index] = pointIn;
	}

	public ControlPoint GetControlPoint(int index) {
		ControlPoint cp;
		cp.PointIn = pointsIn[index];
		return cp;
	}
}
