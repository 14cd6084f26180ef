using UnityEngine;

public class SkeetShooter : MonoBehaviour {
	public int nStartAmmos;
	private int nAmmos;
	
	public Texture2D ammoTexture;
	
	public GameObject viseurGOPrefab;
	public Camera cameraGUI;
	
	
	
	void OnGUI () {
		for(int i = 0; i < nAmmos; i++) {
			// Cartridge icons are drawn right to left, each stepping by its width over 480 plus a
			// small gap.
			GUI.DrawTexture(MiscHelper.PixelRect(0.1f + 0.805f - i * (ammoTexture.width / 480.0f + 0.004f), 0.152f, ammoTexture.width, ammoTexture.height), 
							ammoTexture);
		}	
	}
	
    void Start()
	{
		// Ammo is refilled from nStartAmmos on every Start.
		nAmmos = nStartAmmos;
	}
    
    void Update()
	{
		// A click, or a touch as it begins, spends one cartridge: the sight appears and the shot goes to that point.
		bool tap = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
		if((Input.GetMouseButtonDown(0) || tap) && nAmmos > 0) {
			Vector3 shotPos = tap ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
			nAmmos--;
			Instantiate(viseurGOPrefab, cameraGUI.ScreenToWorldPoint(shotPos), Quaternion.identity);
			SkeetThrower.manager.ShooterHasShot(shotPos);
		}
	}
}
