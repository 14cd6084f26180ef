using UnityEngine;

/// <summary>
/// The rolling hero moves by torque, and any collision ends the run.
/// </summary>
public class RageDude : MonoBehaviour {
	public float moveForce;
	public float jumpForce;
	public float gravity;
	public float airControlTorque;

	private bool onGround;
	private float lastOnGround;
	private float lastJump;

	public GameObject scoreCounter;
	public GameObject landscape;
	private bool isGameOver = false;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Ground test: on the ground while the centre is within 0.6 (the hero's radius and a little) above the landscape line under it.
		IRageSpline ground = landscape.GetComponent<RageSpline>();
		for (int i = 1; i < ground.PointCount; i++) {
			Vector3 a = ground.GetPoint(i - 1), b = ground.GetPoint(i);
			if (a.x <= transform.position.x && transform.position.x < b.x)
				onGround = transform.position.y - Mathf.Lerp(a.y, b.y, (transform.position.x - a.x) / (b.x - a.x)) < 0.6f;
		}
		}

	void FixedUpdate () {
		// Using keyboard, roll left/right if we're on the ground.
		if ((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(WASDHandler.WASDLeft())) && onGround == true) {
			// Rolling torque applies only on the ground. Left is negative and right positive.
			transform.GetComponent<Rigidbody2D>().AddTorque(-moveForce);
		} // END IF

		if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey (WASDHandler.WASDRight())) && onGround == true) {
			transform.GetComponent<Rigidbody2D>().AddTorque(moveForce);
		} // END IF
				
			// Apply gravity.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -gravity));

		// Using keyboard, jump if we're on the ground and haven't jumped recently.
		if ((Input.GetKey(KeyCode.UpArrow) || Input.touchCount > 0 || Input.GetKey(WASDHandler.WASDUp()))
			&& onGround == true && lastJump + 0.1f < Time.timeSinceLevelLoad) {
			// Touching anywhere also jumps. Jumps need at least 0.1 s since the previous one.
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce));
			lastJump = Time.timeSinceLevelLoad;
				} // END IF
				
				// Apply air control.
				if(onGround == false) {
			
			// Left/right.
			if((Input.GetKey(KeyCode.LeftArrow))) {
				// In the air left gives positive torque, the opposite sign of ground rolling.
				transform.GetComponent<Rigidbody2D>().AddTorque(airControlTorque);
				} // END IF


			
			if((Input.GetKey(KeyCode.RightArrow))) {
				transform.GetComponent<Rigidbody2D>().AddTorque(-airControlTorque);
				} // END IF 
  
		} // END IF 

	}
	
	/// <summary>
	/// Both targets need a GameOver method, because SendMessage by default logs an error when
	/// nothing receives it.
	/// </summary>
	void OnCollisionEnter2D( Collision2D collision )
	{

		scoreCounter.SendMessage ("GameOver");
		landscape.SendMessage ("GameOver");
		isGameOver = true;
	}

	public void GameOverFinal()
	{
	}
	  
	void OnCollisionExit( Collision collision )
	{
	}
	
}
