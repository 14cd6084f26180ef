/// <summary>
/// The phase of a tracked finger in the frame, as a touch has it.
/// </summary>
public enum FingerPhase {
	Began,
	Moved,
	Stationary,
	Ended,
	Canceled
}
