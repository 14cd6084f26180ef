using UnityEngine;

public class Rolling : MonoBehaviour {
	public float moveForce;
	public float gravity;
	public Prop prop;

	// Use this for initialization
	void Start () {
		gravity = 5;
	}

	void FixedUpdate () {
		
		// Apply gravity.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -gravity));
		// A constant push of 37 to the right is added every physics step, on top of gravity.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(37f, 0f));
		// The prop stays at a fixed offset of (1.22, 0.57) from the body.
		prop.Pos.x = transform.position.x+1.22f;
		prop.Pos.y = transform.position.y+0.57f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
