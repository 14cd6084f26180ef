using UnityEngine;
using System.Xml;

/// <summary>
/// Small shared helpers: activation without redundant calls, random picks and XML reading.
/// </summary>
public static class Utils
{
	/// <summary>
	/// SetActive is called only when the state changes.
	/// </summary>
	public static void FastSetActive(GameObject go, bool active)
	{
		if(go.activeSelf != active)
			go.SetActive(active);
	}
	
	/// <summary>
	/// A random point on the segment a-b, laid on the table plane as (x, 0, y).
	/// </summary>
	public static Vector3 RandomPosOnTwoPoints(Vector2 a, Vector2 b)
	{
		float t = Random.Range(0f, 1f);
		return new Vector3(Mathf.Lerp(a.x, b.x, t), 0, Mathf.Lerp(a.y, b.y, t));
	}
	
	/// <summary>
	/// Random integer from min to max, max excluded.
	/// </summary>
	public static int GetIntegerInRange(int min, int max)
	{
		return Random.Range(min, max);
	}
	
	public static XmlDocument ReadXML(string xmlText)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xmlText);
		return doc;
	}
}
