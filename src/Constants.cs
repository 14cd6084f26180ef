/// <summary>
/// Values shared by the events: the half-width of the playfield in world units, and a small margin
/// that keeps a clamped object just inside a limit.
/// </summary>
public static class Constants
{
	public static float screenMaxXWorld = 1f;
	public const float epsilon = 0.001f;
}
