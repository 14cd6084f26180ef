using System.Globalization;
using System.Reflection;

/// <summary>
/// Applies a tuning text onto an object: one "name = value" (or "name-> value") per line, anything
/// after "//" is a comment. The first word after the separator is the value; lines whose name is not
/// a public float, int or bool field of the object, or whose value does not parse, are skipped.
/// </summary>
public static class Json
{
	public static void ApplyStringOnObject(string text, object target)
	{
		foreach (string rawLine in text.Split('\n'))
		{
			string line = rawLine;
			int comment = line.IndexOf("//");
			if(comment != -1)
				line = line.Substring(0, comment);
			int sep = line.IndexOf('=');
			int sepLength = 1;
			int arrow = line.IndexOf("->");
			if(arrow != -1 && (sep == -1 || arrow < sep))
			{
				sep = arrow;
				sepLength = 2;
			}
			if(sep == -1)
				continue;
			
			string[] words = line.Substring(sep + sepLength).Split(new char[] {' ', '\t', '\r'}, System.StringSplitOptions.RemoveEmptyEntries);
			FieldInfo field = target.GetType().GetField(line.Substring(0, sep).Trim(), BindingFlags.Public | BindingFlags.Instance);
			if(words.Length == 0 || field == null)
				continue;
			
			string value = words[0].Replace(',', '.');
			float f;
			int i;
			bool b;
			if(field.FieldType == typeof(float) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				field.SetValue(target, f);
			else if(field.FieldType == typeof(int) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				field.SetValue(target, i);
			else if(field.FieldType == typeof(bool) && bool.TryParse(value, out b))
				field.SetValue(target, b);
		}
	}
}
