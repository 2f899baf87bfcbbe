/*
 * Saves a checkpoint in PlayerPrefs the first time an object tagged "player" enters this trigger.
 * Start sets the "saved" key to "no". The first entry sets it to "yes" and stores the main camera
 * position, the player position and Euler rotation, and this object's name. It then shows the
 * toast image briefly.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class savePoint : MonoBehaviour {
   bool first;
   public GameObject toast;
   // Start is called before the first frame update
   void Start () {
      toast = GameObject.FindGameObjectWithTag ("toast");
      PlayerPrefs.SetString ("saved", "no");
   }

   void OnTriggerEnter (Collider other) {
      if (other.tag.Equals ("player")) {
         // first keeps later entries into the same trigger from overwriting the saved values.
         if (!first) {
            first = true;
            PlayerPrefs.SetString ("saved", "yes");
            Vector3 position = Camera.main.transform.position;
            PlayerPrefs.SetFloat ("cx", position.x);
            PlayerPrefs.SetFloat ("cy", position.y);
            PlayerPrefs.SetFloat ("cz", position.z);
            position = other.transform.position;
            PlayerPrefs.SetFloat ("px", position.x);
            PlayerPrefs.SetFloat ("py", position.y);
            PlayerPrefs.SetFloat ("pz", position.z);

            PlayerPrefs.SetString ("sp", gameObject.name);

            Vector3 rotation = other.transform.rotation.eulerAngles;
            PlayerPrefs.SetFloat ("prx", rotation.x);
            PlayerPrefs.SetFloat ("pry", rotation.y);
            PlayerPrefs.SetFloat ("prz", rotation.z);
            StartCoroutine (toastMessage ());
         }
      }
   }
   IEnumerator toastMessage () {
      // A duration of 0 sets the alpha to 0.7 at once, and after two seconds it fades to 0 over
      // one second.
      toast.GetComponent<Image> ().DOFade (0.7f, 0);
      yield return new WaitForSeconds (2);
      toast.GetComponent<Image> ().DOFade (0, 1);
   }
}
