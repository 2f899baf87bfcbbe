using UnityEngine;

public class CompleteCameraController : MonoBehaviour {

    public GameObject player;        //Public variable to store a reference to the player game object

    Vector3 offset;            //Private variable to store the offset distance between the player and camera

                               // Use this for initialization
    void Start () {
        offset = transform.position - player.transform.position;
    }


    // LateUpdate is called after Update functions
    void LateUpdate () {
        // Only z follows, keeping the starting gap. For example, with a gap of -10 and the player
        // at z 500, the camera sits at z 490. Following stops from z 23419.
        if (player.transform.position.z < 23419) {
            transform.position = new Vector3 (transform.position.x, transform.position.y, player.transform.position.z + offset.z);
        }

    }
}
