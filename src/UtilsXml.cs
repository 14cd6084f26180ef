/// <summary>
/// XML helpers over QXmlManager.
/// </summary>
public static class UtilsXml {
	/// <summary>
	/// The number of element children of the node at key, 0 when there is no such node.
	/// </summary>
	public static int GetNumChildren(QXmlManager xMgr, string key) {
		XMLNode node = xMgr.GetNode(key);
		return node == null ? 0 : node.Childs.Count;
	}
}
