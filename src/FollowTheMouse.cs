using UnityEngine;

public class FollowTheMouse : MonoBehaviour 
{
	public float maxSpeed = 1.0f;
	public float moveSpeed = 1.0f;
	public float turnSpeed = 10.0f;
	public float origParticleMinSize = 0.3f;
	public float origParticleMaxSize = 0.4f;
	public float origParticleLocalYSpeed = -0.3f;
	public ParticleEmitter emitter;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Move toward the mouse, but no closer than 3.
		// mousePosition has z 0, so the point is taken at zero distance from the camera.
		Vector3 mouseInWorldCoords = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
		Vector3 toTarget = mouseInWorldCoords - gameObject.transform.localPosition;
		Vector3 desiredVelocity = (mouseInWorldCoords - gameObject.transform.localPosition);
		// Within 3 units the object stops instead of creeping in.
		if(desiredVelocity.magnitude < 3.0f)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		else
		{
			// Speed grows with distance and is then capped at maxSpeed.
			GetComponent<Rigidbody>().velocity = moveSpeed*desiredVelocity;
			if(GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
				GetComponent<Rigidbody>().velocity = maxSpeed * GetComponent<Rigidbody>().velocity.normalized;
			
		}
		
		toTarget.Normalize();
		
		// Figure out which angle to turn toward...
		Vector3 cross = Vector3.Cross(Vector3.right, toTarget);
		float rot = turnSpeed;
		// The turn side is judged against the world x axis, not the object's heading. It turns at
		// a constant rate while moving.
		if(cross.z < 0)
			rot = -rot;
		gameObject.transform.Rotate(0,0,rot*Time.deltaTime);
		
		
		// The scale is 0 at rest and 1 at maxSpeed, so half speed gives minSize 0.15. maxSpeed
		// must not be zero.
		float particleSpeedScale = GetComponent<Rigidbody>().velocity.magnitude / maxSpeed;
		
		emitter.minSize = origParticleMinSize * particleSpeedScale;
		emitter.maxSize = origParticleMaxSize * particleSpeedScale;
		emitter.localVelocity = new Vector3(0, origParticleLocalYSpeed*particleSpeedScale, 0);
		
	}
}
