/*
 * Chases the object named Player once Aggro is set and switches to a standing attack while Stop is
 * true; AggroRange and EnemyStop set those flags from triggers, and AiLeben's isDead halts both.
 * Gravity runs every frame through a separate vertical velocity fed to the same
 * CharacterController.
 */
using System.Collections;
using UnityEngine;

public class AiFollow : MonoBehaviour
{
    public Animator anim;
    private Transform target;
    private GameObject Player;
    private CharacterController _controller;
    [SerializeField]
    float _moveSpeed = 5f;
    public Transform groundcheck;
    public LayerMask GroundMask;
    public float gravity = -9.81f;
    public int Damage = 10;
    public AiLeben Deader;
    public float groundDistance = 0.4f;
    public AudioSource SchlagSound;
    private bool SchlagSoundAbgespielt;
    public bool Stop;
    public bool Aggro;
    bool isGrounded;
    Vector3 velocity2;


    void Start()
    {
		Player = GameObject.Find("Player");
		target = Player.transform;
        _controller = GetComponent<CharacterController>();
	}
    void Update()
    {
        if (Deader.isDead)
        {
            SchlagSound.Stop();
        }

        //Schwerkraft
        if(isGrounded && velocity2.y < 0)
        {
            // A small downward speed while grounded keeps the controller pressed to the floor
            // instead of letting fall speed keep growing.
            velocity2.y = -2f;
        }
        //Auto "jagt" Player
        if (Stop == false && Aggro == true)
        {
            if(Deader.isDead == false)
            {
                // Clearing the flag while chasing lets Attack play the hit sound once more the
                // next time Stop becomes true.
                SchlagSoundAbgespielt = false;
                SchlagSound.Stop();
                //Animation spielen
                StartCoroutine(Animation());
                //Bewegung des Autos auf Playerposition
                Vector3 directionToTarget = target.position - transform.position;
                // Normalizing makes the step independent of distance: at 10 units or 1 unit away
                // the enemy still moves _moveSpeed, 5 units per second.
                directionToTarget = directionToTarget.normalized;
                Vector3 velocity = directionToTarget * _moveSpeed;
                _controller.Move(velocity * Time.deltaTime);
            }
        }
        //Wenn Auto am Player ist, dann wird es stehen bleiben und schlagen (kein Seitwärts, etc)
        if (Stop == true)
        {
            if(Deader.isDead == false)
            {
                // A new coroutine starts every frame while stopped; the sound plays only on the
                // first, because the flag stays set until chasing resumes.
                StartCoroutine(Attack());
            }
        }
        //Schwerkraft
        isGrounded = Physics.CheckSphere(groundcheck.position, groundDistance, GroundMask);
        velocity2.y += gravity * Time.deltaTime;
        _controller.Move(velocity2 * Time.deltaTime);
    }
    //Animation des Autos, Dauer (nicht an AnimationsDauer) geknüpft.
    private IEnumerator Animation()
    {
        if(Deader.isDead == false)
        {
            anim.Play("Gehen");
            yield return new WaitForSeconds(0.75f);
        }
        
    }
    //Animation des Autos, Dauer (nicht an AnimationsDauer) geknüpft.
    private IEnumerator Attack()
    {
        anim.Play("Schlagen");

        if(SchlagSoundAbgespielt == false)
        {
            SchlagSoundAbgespielt = true;
            SchlagSound.Play();
        }
        
        yield return new WaitForSeconds(0.5f);
    }
}
