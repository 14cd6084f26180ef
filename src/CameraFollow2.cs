using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{
    public GameObject objectToFollow;             //allows us to enter the object are camera will follow
    public float followSpeed;                //this is how fast the camera will lerp to the target.

    void Start()
    {
    }        

    void Update()
    {   
        Vector3 extraZ = new Vector3(0, 0, -250);   //it is impartive to have a different Z Axis value besuce the camera has a diffrets Z postion then other objects.
        //follow object
        if (objectToFollow != null && objectToFollow.transform != null && objectToFollow.transform.position != null)
        {
            // Only x tracks the target; y comes from the camera's own position, z is the target's
            // with extraZ added. followSpeed is the lerp fraction per frame, so 1 snaps and 0 never
            // moves.
            transform.position = Vector3.Lerp(transform.position, new Vector3(objectToFollow.transform.position.x, transform.position.y, objectToFollow.transform.position.z) + extraZ, followSpeed);//apply position to are camera with the lerp function
        }
    }
}
