/// <summary>
/// Formats amounts for display.
/// </summary>
public static class Formatting {
	/// <summary>
	/// The amount followed by a one-character currency sign: 100 gives "100$".
	/// </summary>
	public static string FormatMoney(int amount) {
		return amount + "$";
	}
}
