/*
 * Launches this object once the player stands in its trigger. The first contact makes the player
 * press a button, and 0.5 seconds later the Rigidbody's velocity is set to the configured X, Y and
 * Z values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weightdrop : MonoBehaviour {
    public float forceInX;
    public float forceInY;
    public float forceInZ;
    public bool addforce;
    public bool first;
    
    void Update () {
		
	}
    private void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs on every physics step, so first keeps the press and launch to a
        // single time.
        if (other.tag.StartsWith("player") && !first)
        {
            first = true;
            other.GetComponent<PlayerController>().pressButton();
            StartCoroutine(delayanim());
        }
    }
    IEnumerator delayanim()
    {
        yield return new WaitForSeconds(.5f);
        // Sets velocity directly in units per second rather than adding a force, replacing any
        // motion the body already had.
        transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(forceInX, forceInY, forceInZ);
        if (addforce)
        {
            transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(forceInX, forceInY, forceInZ);
        }
    }
}
