using UnityEngine;
using System.Collections;

public class Attacker : MonoBehaviour
{
    public AudioSource schlagSound;
    public Animator anim;
    public int Damage;

	void Update()
	{
        //Wenn geschlagen - Animation auslösen
        if (Input.GetMouseButtonDown(0))
        {
            // The wait inside the coroutine delays nothing, so clicks can restart the animation at
            // any time.
            StartCoroutine(Animation());
        }
	}
	//Nach dem Schlag wird bei "enemy" tag und mit dem Collider des Attacker der Leben-Counter runtergezählt
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy")
		{
            // Damage is dealt on every trigger entry, not on clicks, so touching an enemy also
            // hurts it.
            other.gameObject.GetComponent<AiLeben>().AiDamage(Damage);
        }
	}

	//Animation des Attackers, Dauer (nicht an AnimationsDauer) geknüpft.
	private IEnumerator Animation()
    {
        anim.Play("Schlagen");
        yield return new WaitForSeconds(0.75f);
    }
}
