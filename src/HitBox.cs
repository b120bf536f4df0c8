/*
 * Deals WaffenSchaden to the player's LebensController whenever an object named Player enters this
 * trigger, looking the controller up once at start.
 */
using UnityEngine;

public class HitBox : MonoBehaviour
{
	public int WaffenSchaden;
	private LebensController lebenscontroller;

	private void Start()
	{
		lebenscontroller = GameObject.Find("Player").GetComponent<LebensController>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Player")
		{
			lebenscontroller.Damage(WaffenSchaden);
		}
	}
}
