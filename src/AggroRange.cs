/*
 * Flags the linked enemy as aggroed once a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class AggroRange : MonoBehaviour
{
    public GameObject I;

	private void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.tag == "Player")
        {
            I.GetComponent<AiFollow>().Aggro = true;
        }   
	}
}
