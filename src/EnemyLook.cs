/*
 * Turns the enemy to face the object named Player every frame, but only after its AiFollow has
 * been set to Aggro.
 */
using UnityEngine;

public class EnemyLook : MonoBehaviour
{
    public Transform target;
    AiFollow FollowScript;

    void Start()
    {
        target = GameObject.Find("Player").transform;
        FollowScript = gameObject.GetComponent<AiFollow>();
    }

    // Update is called once per frame
    void Update()
    {
		if(FollowScript.Aggro == true)
		{
			transform.rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
		}
    }
}
