using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// One XML element: its element children in document order, and its values read by name (an
/// attribute, or else the text of a child element).
/// </summary>
public class XMLNode {
	public string name;
	public List<XMLNode> Childs = new List<XMLNode>();
	XmlElement element;

	public XMLNode(XmlElement element) {
		this.element = element;
		name = element.Name;
		foreach (XmlNode child in element.ChildNodes)
			if (child is XmlElement)
				Childs.Add(new XMLNode((XmlElement)child));
	}

	public string GetString(string key) {
		if (element.HasAttribute(key))
			return element.GetAttribute(key);
		XMLNode child = Childs.Find(c => c.name == key);
		return child == null ? "" : child.element.InnerText;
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
