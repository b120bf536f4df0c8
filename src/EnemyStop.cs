/*
 * Sets Stop on an Enemy-tagged object's AiFollow while it stays inside this trigger, switching it
 * from chasing to attacking.
 */
using UnityEngine;

public class EnemyStop : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy")
		{
			other.gameObject.GetComponent<AiFollow>().Stop = true;
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			other.gameObject.GetComponent<AiFollow>().Stop = false;
		}
	}
}
