using System;

/// <summary>
/// String helpers.
/// </summary>
public static class UtilsString {
	/// <summary>
	/// The enum value of that name, in any case; an empty string gives the default value.
	/// </summary>
	public static T ToEnum<T>(string s) where T : struct {
		if (string.IsNullOrEmpty(s))
			return default(T);
		return (T)Enum.Parse(typeof(T), s, true);
	}
}
