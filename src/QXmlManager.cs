using System.Globalization;
using System.Xml;

/// <summary>
/// Reads values of an XML text by key, below the root element: "|" steps into the child element of
/// that name and "." names the value (attribute) of the element reached, as in "events|event0.name".
/// A missing key gives "", 0 or null.
/// </summary>
public class QXmlManager {
	XMLNode root;

	public QXmlManager(string xml) {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xml);
		root = new XMLNode(xmlDoc.DocumentElement);
	}

	public XMLNode GetNode(string key) {
		XMLNode node = root;
		foreach (string name in key.Split('|')) {
			node = node.Childs.Find(child => child.name == name);
			if (node == null)
				return null;
		}
		return node;
	}

	public string GetString(string key) {
		int indexDot = key.LastIndexOf('.');
		XMLNode node = GetNode(key.Substring(0, indexDot));
		return node == null ? "" : node.GetString(key.Substring(indexDot + 1));
	}

	public float GetFloat(string key) {
		float value;
		float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public int GetInt(string key) {
		int value;
		int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}
}
