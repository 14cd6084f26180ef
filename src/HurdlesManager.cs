/*
 * Init places one hurdle prop along z for each distance in the event's listHurdlesDistance, adds a
 * Hurdle component to each prop's Coll-Mesh child and keeps those components, then initialises the
 * flying camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurdlesManager : MonoBehaviour {
	public static HurdlesManager manager;

	public GameObject hurdlePrefab;
	List<Hurdle> listHurdles;

	void Awake () {
		manager = this;
		
		listHurdles = new List<Hurdle>();
	}
	
	public void Init() {
		// create hurdles
		foreach (float hurdleDistance in HurdleEvent.manager.eventVariables.listHurdlesDistance) {
			GameObject go;
			
			go = GFXManager.manager.AddPropAt("hurdle",
								   LAYER.gfx3D,
								   new Vector3(0, 0, hurdleDistance),
								   Quaternion.identity);

			listHurdles.Add(go.transform.Find("Coll-Mesh-Group/Coll-Mesh").gameObject.AddComponent<Hurdle>());
		}
		
		HurdlesFlyingCamera.manager.Init();
	}
}
