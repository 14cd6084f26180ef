using UnityEngine;

public class ParallaxMovement : MonoBehaviour {
	public Camera cam;
	private Prop prop;
	public float amount;
	// Use this for initialization
	void Start () {
		prop = GetComponent<Prop>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
			// x moves at half the camera rate times amount, y at the full rate minus 5. With
			// amount 1 and camera x 10, Pos.x is 5.
			prop.Pos.x = (cam.transform.position.x * amount) / 2; 
		prop.Pos.y = (cam.transform.position.y * amount)-5;
	}
}
