using UnityEngine;

/// <summary>
/// A gauge of the HUD screen: its object, holding the "Purple" marker.
/// </summary>
public class GaugeLayout {
	public GameObject gaugeGO;
}
