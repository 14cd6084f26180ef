global using LAYER = GFXManager.LAYER;
global using PARENT = GFXManager.PARENT;
using UnityEngine;

/// <summary>
/// Spawns props, animated elements, trails and flashes from the prefabs GlobalMediaManager holds by name,
/// each on the layer its LAYER names. While a prefab is not there it gives null, and the callers ask again.
/// </summary>
public class GFXManager : MonoBehaviour {
	public static GFXManager manager;

	/// <summary>
	/// Render layers; the value is the layer number.
	/// </summary>
	public enum LAYER {
		gfx3D = 8,
		button = 9
	}

	public enum PARENT {
		game3D = 8
	}

	void Awake () {
		manager = this;
	}

	/// <summary>
	/// A copy of the prefab under parent, at pos and rot (local to the parent when local is set), on the layer.
	/// </summary>
	GameObject Add(string prefabName, int layer, Vector3 pos, Quaternion rot, Transform parent, bool local) {
		GameObject prefab = GlobalMediaManager.manager.GetPrefab(prefabName);
		if (prefab == null)
			return null;
		GameObject go = Instantiate(prefab) as GameObject;
		go.layer = layer;
		go.transform.parent = parent;
		if (local) {
			go.transform.localPosition = pos;
			go.transform.localRotation = rot;
		}
		else {
			go.transform.position = pos;
			go.transform.rotation = rot;
		}
		return go;
	}

	public GameObject AddPropAt(string prefabName, LAYER layer, Vector3 pos, Quaternion rot, Transform parent = null, bool local = false) {
		return Add(prefabName, (int)layer, pos, rot, parent, local);
	}

	public GameObject AddPropAt(string prefabName, LAYER layer, Vector3 pos, Quaternion rot, Vector3 scale, Transform parent, bool local) {
		GameObject go = Add(prefabName, (int)layer, pos, rot, parent, local);
		if (go != null)
			go.transform.localScale = scale;
		return go;
	}

	public GameObject AddProp(string prefabName, PARENT layer, Vector3 pos, Quaternion rot, Vector3 scale, Transform parent, bool local) {
		GameObject go = Add(prefabName, (int)layer, pos, rot, parent, local);
		if (go != null)
			go.transform.localScale = scale;
		return go;
	}

	/// <summary>
	/// An animated element, scaled by scale. b and f are not read.
	/// </summary>
	public GameObject AddAnimElAt(string prefabName, bool b, LAYER layer, Vector3 pos, float f, float scale, Transform parent) {
		return AddPropAt(prefabName, layer, pos, Quaternion.identity, scale * Vector3.one, parent, false);
	}

	public GameObject AddAnimElAt(string prefabName, bool b, LAYER layer, Vector3 pos, float f, Transform parent, bool local) {
		return Add(prefabName, (int)layer, pos, Quaternion.identity, parent, local);
	}

	/// <summary>
	/// A trail that follows parent, placed at its origin.
	/// </summary>
	public GameObject AddTrailAt(string prefabName, LAYER layer, Transform parent, bool local) {
		return Add(prefabName, (int)layer, Vector3.zero, Quaternion.identity, parent, local);
	}

	/// <summary>
	/// A flash (the "Flash" prefab) at pos.
	/// </summary>
	public GameObject AddFlashAt(Vector3 pos) {
		return Add("Flash", (int)LAYER.gfx3D, pos, Quaternion.identity, null, false);
	}
}
