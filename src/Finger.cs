/// <summary>
/// A finger TouchesManager tracks: its phase this frame and how long it has not moved.
/// </summary>
public class Finger {
	public FingerPhase phase;
	public float stationaryTime;
}
