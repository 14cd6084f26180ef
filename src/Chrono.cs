/// <summary>
/// The event's clock: the time the event has run, in seconds.
/// </summary>
public class Chrono {
	public float time;

	public void IncTime(float deltaTime) {
		time += deltaTime;
	}
}
