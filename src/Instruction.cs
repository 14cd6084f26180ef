/// <summary>
/// A tutorial instruction box; WHERE is its place on the screen.
/// </summary>
public class Instruction {
	public enum WHERE {
		top,
		middle,
		bottom
	}
}
