/*
 * Moves the locally owned avatar with a CharacterController: axis input to walk, Space to jump,
 * Left Shift to sprint, with animator flags following along. Remote copies only display their
 * owner's nickname and stay untagged. The owner's copy hides its own label.
 */
using UnityEngine;
using Photon.Pun;
using TMPro;

public class Controller : MonoBehaviourPun
{
    public float speed = 5.0F; // Walking Speed
    public float jumpSpeed = 6.0F;
    public float gravity = 20.0F;
    public bool controllable = false;
    public AudioSource jumpSound;
    public Animator anim;

    public float SprintSpeed=5f;

    public TextMeshPro NickNameText;

    private Vector3 moveDirection = Vector3.zero;

    void Awake()
    {
       jumpSound = GameObject.FindGameObjectWithTag("Jump").GetComponent<AudioSource>();
       // Remote copies drop the tag as they are built, before any trigger or tag lookup sees them.
       if (!photonView.IsMine) gameObject.tag = "Untagged";

    }

    void Start()
    {
        if(photonView.IsMine)
        {
            NickNameText.text = PhotonNetwork.NickName;
            NickNameText.renderer.enabled=false;
        }
        else{
            NickNameText.text = photonView.Owner.NickName;
        }
    }
    void Update()
    {
        if (!photonView.IsMine)
        {
            // This runs again every frame, so a remote copy never keeps the Player tag for more
            // than one frame.
            gameObject.tag = "Untagged";
        }

        if (photonView.IsMine && controllable==true){
            CharacterController controller = GetComponent<CharacterController>();
            if (controller.isGrounded) {
                anim.SetBool("isJumping",false);
                // Input is read only on grounded frames, so in the air the avatar keeps the
                // horizontal velocity it had when it left the ground.
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *=speed;
                if(Input.GetKeyDown(KeyCode.Space))
                {
                    jumpSound.Play();
                    moveDirection.y = jumpSpeed;
                    anim.SetBool("isJumping",true);
                }

                // A jump sets y to jumpSpeed before this test, so jumping counts as moving. At
                // speed 5, half a stick on one axis gives a magnitude of 2.5.
                bool isMoving = moveDirection.magnitude> 0.1f;
                if(!isMoving && anim.GetBool("isRunning")==true)
                {
                    anim.SetBool("isRunning",false);
                }
                anim.SetBool("isWalking", isMoving);
            }
            // Gravity also runs on grounded frames and presses the controller into the ground. The
            // next grounded frame rebuilds the vector with y at 0.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);

            if(Input.GetKeyDown(KeyCode.LeftShift)){
               // Each Shift press adds SprintSpeed once, for example 5 + 5 = 10. Releasing Shift
               // sets speed to 5, whatever value it started with.
               speed+=SprintSpeed;
               anim.SetBool("isRunning",true);
            }

            if(Input.GetKeyUp(KeyCode.LeftShift)){
                speed=5.0F;
                anim.SetBool("isRunning",false);
            }
        }
    }
}
