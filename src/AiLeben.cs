/*
 * Tracks an enemy's health, spawning a one-second blood effect on every hit and, once health
 * reaches zero or below, setting isDead, playing the death animation and destroying the object a
 * second later.
 */
using System.Collections;
using UnityEngine;

public class AiLeben : MonoBehaviour
{
    public GameObject BloodEffect;
    public Animator anim;
    public int StartLeben = 100;
    private int Leben;
    public bool isDead;

    private void Start()
    {
        isDead = false;
        Leben = StartLeben;
    }

    public void AiDamage(int Amount)
    {
        Destroy(Instantiate(BloodEffect, transform.position, Quaternion.identity), 1f);
        Leben = Leben - Amount;
        if(Leben <= 0)
        {
            isDead = true;
            StartCoroutine(Dead());
        }
    }
    //Animation des Autos, Dauer (nicht an AnimationsDauer) geknüpft.
    private IEnumerator Dead()
    {
        anim.Play("Dead");
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);

    }
}
