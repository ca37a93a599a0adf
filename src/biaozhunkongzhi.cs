/*
 * A basic third-person mover: horizontal input moves the CharacterController along world X/Z and
 * turns it to face the move, and a separate Move call applies hand-integrated vertical velocity.
 */
using UnityEngine;

public class biaozhunkongzhi : MonoBehaviour
{
      public float playerSpeed = 2.0f;
        public float jumpHeight = 1.0f;
        public float gravityValue = -9.81f;


        private CharacterController controller;
        public Vector3 playerVelocity;
        public bool groundedPlayer;

        void Start()
        {
            controller = gameObject.GetComponent<CharacterController>();
        }

        // Update is called once per frame
        void Update()
        {
             groundedPlayer = controller.isGrounded;
            // Clearing a downward velocity when grounded keeps gravity from piling up while
            // standing.
            if (groundedPlayer && playerVelocity.y < 0)
            {
                playerVelocity.y = 0f;
            }

            
            Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            controller.Move(move * Time.deltaTime * playerSpeed);
            if(move!=Vector3.zero){
                gameObject.transform.forward=move;
            }
            // Changes the height position of the player..
            if (Input.GetButtonDown("Jump") && groundedPlayer)
            {
                
                // For jumpHeight 1 and gravity -9.81 this adds about 4.43 units per second upward.
                playerVelocity.y += Mathf.Sqrt(jumpHeight * -2.0f * gravityValue);
            }

            playerVelocity.y += gravityValue * Time.deltaTime;
            controller.Move(playerVelocity * Time.deltaTime);
     
           
        }
}
