using UnityEngine;
using System.Collections;

public class Attacker : MonoBehaviour
{
    public AudioSource schlagSound;
    public Animator anim;
    public int Damage;
    private int schlaege;

	void Update()
	{
        //Wenn geschlagen - Animation auslösen
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(Animation());
        }
	}
	//Nach dem Schlag wird bei "enemy" tag und mit dem Collider des Attacker der Leben-Counter runtergezählt
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy" && schlaege > 0)
		{
            other.gameObject.GetComponent<AiLeben>().AiDamage(Damage);
        }
	}

	//Animation des Attackers, Dauer (nicht an AnimationsDauer) geknüpft.
	private IEnumerator Animation()
    {
        schlaege++;
        anim.Play("Schlagen");
        yield return new WaitForSeconds(0.75f);
        schlaege--;
    }
}
