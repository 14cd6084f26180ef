using System.Xml;

/// <summary>
/// Reads values of an XML text by key, below the root element: "|" steps into the child element of
/// that name and "." names the value (attribute) of the element reached, as in "events|event0.name".
/// A missing key gives "", 0 or null.
/// </summary>
public class QXmlManager {
	XMLNode root, none;

	public QXmlManager(string xml) {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xml);
		root = new XMLNode(xmlDoc.DocumentElement);
		none = new XMLNode(xmlDoc.CreateElement("none"));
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
		string valueName;
		return Owner(key, out valueName).GetString(valueName);
	}

	public float GetFloat(string key) {
		string valueName;
		return Owner(key, out valueName).GetFloat(valueName);
	}

	public int GetInt(string key) {
		string valueName;
		return Owner(key, out valueName).GetInt(valueName);
	}

	/// <summary>
	/// The element that holds the value the key names (an empty one when missing), and the value's name.
	/// </summary>
	XMLNode Owner(string key, out string valueName) {
		int indexDot = key.LastIndexOf('.');
		valueName = key.Substring(indexDot + 1);
		return GetNode(key.Substring(0, indexDot)) ?? none;
	}
}
