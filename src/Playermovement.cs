/*
 * Moves the player with a CharacterController: horizontal input is taken relative to the facing
 * direction, plus a separately tracked vertical velocity for gravity and jumping.
 */
using UnityEngine;

public class Playermovement : MonoBehaviour
{
    public CharacterController controller;
    public Animator anim;
    public float gravity = -9.81f;
    public float speed = 12f;
    public float jumpheight = 3f;
    public Transform groundcheck;
    public LayerMask GroundMask;
    public float groundDistance = 0.4f;
    Vector3 velocity;
    bool isGrounded;


    void Update()
    {
        isGrounded = Physics.CheckSphere(groundcheck.position, groundDistance, GroundMask);

        

        // A small negative value rather than zero keeps the controller pressed to the ground so
        // the next ground check still hits.
        if(isGrounded && velocity.y < 0)
        {
            velocity.y = -2f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        // The axes move along the object's own right and forward, so steering follows the yaw that
        // mouse_Look applies.
        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

        
        if(Input.GetButtonDown("Jump") && isGrounded)
        {
            // From v = sqrt(2gh): with h = 3 and g = -9.81 this gives about 7.7.
            velocity.y =Mathf.Sqrt(jumpheight * -2f * gravity);
        }

        // Gravity is added as speed per second and the Move below scales by deltaTime again, so
        // the fall accelerates over time.
        velocity.y += gravity * Time.deltaTime;

        controller.Move(velocity * Time.deltaTime);





    }
}
