/// <summary>
/// Default timings, in seconds, of a box scaled in, kept on screen and scaled out.
/// </summary>
public class ScaleAnimation {
	public static float apparitionDurationDefault = 0.25f;
	public static float stayDurationDefault = 2f;
	public static float disparitionDurationDefault = 0.25f;
}
