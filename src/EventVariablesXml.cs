using System.Collections.Generic;
using System.Xml;

public partial class EventVariables {
	/// <summary>
	/// Fills the current setup with one Variable per element of the XML root, named after the element,
	/// with its min, max and value.
	/// </summary>
	internal void CreateXmlVariablesRecord(string xml) {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xml);
		Setup setup = listSetups[indexCurrSetup];
		setup.dicoVariables = new Dictionary<string, Variable>();
		foreach (XMLNode xVariable in new XMLNode(xmlDoc.DocumentElement).Childs)
			setup.dicoVariables.Add(xVariable.name, new Variable(xVariable.name, xVariable.GetFloat("min"), xVariable.GetFloat("max"), xVariable.GetFloat("value")));
	}

	/// <summary>
	/// The media name of a kind of media and its key, e.g. ("Prefab", "Javelin") gives "Prefab_Javelin".
	/// </summary>
	public string GetMediaName(string kind, string key) {
		return kind + "_" + key;
	}
}
