using UnityEngine;

public class BMX : MonoBehaviour {
	public float maxMoveForce;
	public float coefIncRelMoveForce;
	public float coefDecRelMoveForce;
	float relMoveForce;
	public float jumpForce;
	public float gravity;
	public float airControlTorque;
	
	private bool onGround;
	private float lastOnGround;
	private float lastJump;
	
	public GameObject landscape;
	private bool isGameOver = false;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		// Using keyboard, pedal if we're on the ground.
					if ((Input.GetKey (KeyCode.LeftArrow)) && onGround == true) {
						// Pedal torque goes to the parent's body. The factor used is the value
						// from before this step's update.
						transform.parent.GetComponent<Rigidbody2D>().AddTorque (relMoveForce *maxMoveForce);
			// relMoveForce moves toward 1 as r = r·c + (1-c). With c 0.9 from 0 it goes 0.1, 0.19,
			// 0.271, so 1 - 0.9^n.
			relMoveForce = relMoveForce*coefIncRelMoveForce+(1-coefIncRelMoveForce);
				} // END IF
		else if(onGround == true)
		{
			// Coasting, relMoveForce decays as r = r·c with c coefDecRelMoveForce, so the
			// pedal torque fades out on the ground without input.
			relMoveForce = relMoveForce*coefDecRelMoveForce;
			transform.parent.GetComponent<Rigidbody2D>().AddTorque (relMoveForce *maxMoveForce);
			Debug.Log ("---");
		}
		
						if ((Input.GetKey (KeyCode.RightArrow)) && onGround == true) {
								// Right arrow brakes with a fixed -200 on this object's own body,
								// not the parent's.
								GetComponent<Rigidbody2D>().AddTorque (-200);
						} // END IF 
			
		// Apply gravity.
		transform.parent.GetComponent<Rigidbody2D>().AddForce (new Vector2 (0, -gravity));
		
		// Using keyboard, jump if we're on the ground and haven't jumped recently.
		if ((Input.GetKey (KeyCode.UpArrow) || Input.touchCount > 0 || Input.GetKey (WASDHandler.WASDUp ()))
						&& onGround == true && lastJump + 0.1f < Time.timeSinceLevelLoad) {
						// Same jump rule as the rolling hero: on the ground, at least 0.1 s after
						// the last jump.
						transform.parent.GetComponent<Rigidbody2D>().AddForce (new Vector2 (0f, jumpForce));
						lastJump = Time.timeSinceLevelLoad;
				} // END IF
		
		// Apply air control.
		if (onGround == false) {
			
						if ((Input.GetKey (KeyCode.RightArrow) || Input.GetKey (WASDHandler.WASDRight ()))) {
								transform.parent.GetComponent<Rigidbody2D>().AddTorque (-airControlTorque);
						} // END IF 
			
		} // END IF 
		

		
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		// The collider needs a parent. The match relies on Unity naming instantiated copies
		// "Name(Clone)".
		if( collision.transform.parent.name == "Landscape(Clone)" )
		{
			// The main camera must be a child of an object carrying BMXCameraFollow.
			Camera.main.transform.parent.GetComponent<BMXCameraFollow>().BMXIsGrounded();
			onGround = true;
						EventRunManager.manager.PlayerIsGroundedByAir();
		} // END IF
	}
	
	public void GameOverFinal()
	{
	}
	
	void OnCollisionExit2D (Collision2D collision)
	{
		if( collision.transform.parent.name == "Landscape(Clone)" )
		{
			onGround = false;
			Camera.main.transform.parent.GetComponent<BMXCameraFollow>().BMXIsFlying();
		} // END IF
	}
}
