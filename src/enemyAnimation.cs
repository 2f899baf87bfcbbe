/*
 * Drives an enemy's legacy Animation clips, playing a fire-breath clip and then falling back to
 * the fly clip after a timed coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyAnimation : MonoBehaviour
{
    public Animation anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void attack()
    {
        anim.Play("fly breath fire");
        StartCoroutine(flyagain(1.5f));
    }
    public void Onlyattack()
    {
        anim.Play("fly breath fire");
        StartCoroutine(flyagain(2f));
        // attackAgain calls Onlyattack again after 6 seconds, so the attack cycle repeats with no
        // stop condition in this class.
        StartCoroutine(attackAgain());
    }
    IEnumerator attackAgain()
    {
        yield return new WaitForSeconds(6f);
        Onlyattack();
    }
    IEnumerator flyagain(float time)
    {
        yield return new WaitForSeconds(time);
        anim.Play("fly");
    }
    public void fly()
    {
        transform.parent.GetComponent<Animator>().enabled=true;
        anim.Play("fly");
    }
}
