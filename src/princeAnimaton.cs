/*
 * Sets Animator bool parameters for a prince or a dragon character. Start caches the Animator and,
 * if running is set, starts either the prince run or the dragon flight. The dragon flight also
 * starts the looping wing-sound coroutine, and stop disables the Animator and ends that loop after
 * its next sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class princeAnimaton : MonoBehaviour {
   public Animator anim;
   public bool running;
   public bool prince;
   bool stopped;
   // Start is called before the first frame update
   void Start () {
      anim = gameObject.GetComponent<Animator> ();
      if (running) {
         if (prince) {
            runPrince ();
         } else {
            dragonRun ();
         }
      }
   }

   public void fly () {
      // Needs a parent object with an Animator, which fly switches on along with this object's
      // Jump and Fly states.
      transform.parent.GetComponent<Animator> ().enabled = true;
      anim.SetBool ("Jump", true);
      anim.SetBool ("Fly", true);

   }

   IEnumerator flyingSound () {
      yield return new WaitForSeconds (0.55f);
      transform.GetComponent<swooshsound> ().smallDragonFly ();
      // Restarts itself every 0.55 s to replay the wing sound, until stop() sets stopped.
      if (!stopped) {
         StartCoroutine (flyingSound ());
      }

   }

   public void stop () {
      anim.enabled = false;
      stopped = true;

   }

   public void death () {
      anim.SetBool ("Jump", false);
      anim.SetBool ("Fly", false);
      anim.SetBool ("Death", true);
      // Turning gravity on lets the Rigidbody fall, so a dragon's landing can trigger the fall
      // sound in OnCollisionEnter.
      transform.GetComponent<Rigidbody> ().useGravity = true;

   }

   public void runPrince () {

      anim.SetBool ("Run", true);

   }

   public void dragonRun () {
      anim.SetBool ("Jump", true);
      anim.SetBool ("Fly", true);
      StartCoroutine (flyingSound ());
   }

   void OnCollisionEnter (Collision collision) {
      if (!prince) {
         FindObjectOfType<swooshsound> ().dragonFall ();

      }

   }
}
