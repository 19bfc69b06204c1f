using UnityEngine;
using System.Collections;

using UnityEngine.UI;


[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PlayerAnimation))]
public class PlayerMovement : MonoBehaviour {

        // Public variables - accessible from Editor
        [SerializeField]
        private float m_lvl1MovementSpeed = 8.0f;
        [SerializeField]
        private float m_lvlSpeedAdd = 1;

        /// <summary>
        /// Speed cap: with 8 base and 1 per level it is reached at level 7.
        /// </summary>
        private const float MAX_MOVEMENT_SPEED = 14.0f;

        [SerializeField]
        private float m_jumpPower = 10;
        [SerializeField]
        private float m_secondJumpPower = 10;

        [SerializeField]
        private float m_radius = 0.3f;

        [SerializeField]
        private Transform m_groundCheckPosition;
        [SerializeField]
        private LayerMask m_layerGround;

        // Rigidbody of this game object.
        private Rigidbody m_body;

        private bool m_isGrounded;
        private bool m_playerJumped;
        private bool m_canDoubleJump;

        private float m_movementSpeed;

        private GameplayController m_gameplayController;

        private PlayerAnimation m_playerAnim;

        public GameObject m_smokeEffectPosition;

        private Button m_jumpButton;

        //Condition if player can move and if he jumped
        private bool m_canMove;
        private bool m_jumpKeyPressed;

        private const float DELAY_IN_JUMP_START_SECONDS = 0.2f;

        // Use this for initialization
        void Awake() {

                // Get rigidbody component
                m_body = GetComponent<Rigidbody> ();

                // Get animation component
                m_playerAnim = GetComponent<PlayerAnimation>();

                // Throws if the jump button is missing.
                m_jumpButton = GameObject.Find(Tags.JUMP_BUTTON_OBJ).GetComponent<Button>();
                if(m_jumpButton) {

                        m_jumpButton.onClick.RemoveAllListeners();
                        m_jumpButton.onClick.AddListener(() => {IWannaJump();} );
                        m_jumpButton.interactable = false;
                }

                m_gameplayController = GameObject.Find(Tags.GAMEPLAY_CONTROLLER_OBJ).GetComponent<GameplayController>();
        }
	
        void OnEnable() {

                GameManager.GameStartedEvent += OnGameStart;
        }

        void OnDisable() {

                GameManager.GameStartedEvent -= OnGameStart;
        }

        void Start () {
        }

        void Update() {

                // Attempt to jump on PC - if key is pressed, tell FixedUpdate about that - do it in Update because of precision
                if(m_canMove && Input.GetButtonDown("Jump")) {
                        m_jumpKeyPressed = true;
                }

                // Ground state is sampled every frame, so a jump read in FixedUpdate uses the
                // latest frame's result.
                PlayerGrounded();
        }

        // FixedUpdate is called once per frame, at fixed intervals.
        void FixedUpdate () {
    
                PlayerMove();

                if(m_canMove && m_jumpKeyPressed) {

                        m_jumpKeyPressed = false;
                        PlayerJump();
                }
        }

        // Called by Jump button, control will handle in FishedUpdate because of precision
        public void IWannaJump() {

                m_jumpKeyPressed = true;
        }

        public void SetCanMove(bool val) {

                m_canMove = val;
        }

        // Do a jump if it can and handle animations
        void PlayerJump() {

                // Is player grounded and did he jumped before? Enable double jump
                if(!m_isGrounded && m_canDoubleJump) {

                        m_canDoubleJump = false;

                        // An impulse, so the jump does not depend on the physics step.
                        m_body.AddForce(new Vector3(0, m_secondJumpPower, 0), ForceMode.Impulse);

                } else if (m_isGrounded) {

                        // Jump
                        m_body.AddForce(new Vector3(0, m_jumpPower, 0), ForceMode.Impulse);

                        // Play jump animation
                        m_playerAnim.DidJump();

                        // This is a bit cheat, but I have to do it this way, because trigger gets triggered immediately when jump it called
                        StartCoroutine(JumpCondDelay());

                        // Each ground jump allows exactly one extra jump in the air.
                        m_canDoubleJump = true;
                }
        }

        IEnumerator JumpCondDelay() {

                yield return new WaitForSeconds(DELAY_IN_JUMP_START_SECONDS);

                m_playerJumped = true;
        }

        void OnGameStart() {

                if(m_smokeEffectPosition != null) {
                        m_smokeEffectPosition.SetActive(true);
                }

                // Game started, player can move
                SetCanMove(true);

                // User can finally jump
                m_jumpButton.interactable = true;

                // Update movement speed based on the current level
                m_movementSpeed = Mathf.Min(m_lvl1MovementSpeed + ((GameManager.Instance.m_level-1) * m_lvlSpeedAdd), MAX_MOVEMENT_SPEED);

                // And player runs..
                m_playerAnim.PlayerRun();
        }

        // Changes player velocity to max possible
        void PlayerMove() {

                // Update velocity only if player can move
                if(m_canMove) {

                        // Change velocity of the ridigbody
                        m_body.velocity = new Vector3(m_movementSpeed, m_body.velocity.y, 0);
                }
        }

        // Checks if player is touching the ground
        void PlayerGrounded() {

                // OverlapSphere returns array of collisions between game object and specific layer
                m_isGrounded = Physics.OverlapSphere(m_groundCheckPosition.position, m_radius, m_layerGround).Length > 0;
        }

        /// <summary>
        /// Landing counts only after a jump has been armed by the delay.
        /// </summary>
        void OnCollisionEnter(Collision collision) {
                // Player is landed after jump
                if(collision.gameObject.tag == Tags.PLATFORM_TAG && m_playerJumped) {

                        m_playerJumped = false;

                        m_playerAnim.DidLand();
                }

                // Player finished a level
                if(collision.gameObject.tag == Tags.SPACESHIP_TAG) {

                        // Done level
                        if(m_gameplayController) {

                                // The level is reported as done before the player is destroyed.
                                m_gameplayController.OnLevelDone();
                        }

                        // Destroy player
                        Destroy(gameObject);
                }
        }
}
