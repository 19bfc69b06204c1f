using UnityEngine;

// Class representing a monster that shoots at player.
[RequireComponent(typeof(Animation))]
public class Monster : MonoBehaviour {

        private const int m_scoreForMyHead = 100;

        /// <summary>
        /// Distance at which the monster starts moving and its shooting is scheduled.
        /// </summary>
        public float m_distanceFromPlayerToStartMove = 20;

        public float m_movementSpeedMin = 1;
        public float m_movementSpeedMax = 2;

        public GameObject m_monsterDiedEffect;
        public Transform m_bullet;
        /// <summary>
        /// Public and also set by the game-started event; only checked when the player first comes
        /// in range.
        /// </summary>
        public bool m_canShoot;

        public AudioClip m_deathFX;

        private const string SHOOTING_FUNCTION_NAME = "Shoot";

        private bool m_moveRight;
        private float m_movementSpeed;
        
        private bool m_isPlayerInRange;
        private bool m_died;
        private Transform m_playerTransform;
    private Animation m_anim;

        void Awake() {

                m_anim = GetComponent<Animation>();
        }

        // Use this for initialization
        void Start () {
                // Calculate if should be moving left or right
                if(Random.Range(0,1.0f) > 0.5f) {
                        // Direction is chosen once per monster and never changes.
                        m_moveRight = true;
                } else {
                        m_moveRight = false;
                }

                // Init movement speed
                m_movementSpeed = Random.Range(m_movementSpeedMin, m_movementSpeedMax);

                // Find player
                m_playerTransform = GameObject.FindGameObjectWithTag(Tags.PLAYER_TAG).transform;
        }


        void OnEnable() {

                GameManager.GameStartedEvent += OnGameStarted;
        }

        void OnDisable() {

                GameManager.GameStartedEvent -= OnGameStarted;
        }

        void OnGameStarted() {

                m_canShoot = true;
        }
        
        // Update is called once per frame
        void Update () {

                // Monster fell into pit
                if(transform.position.y < -6) {

                        Debug.Log("Falling Monster destroyed");
                        // Destroy takes effect at the end of the frame, so the rest of this Update
                        // still runs once.
                        Destroy(gameObject);
                }

                // If player is alive
                if(m_playerTransform) {

                        float distanceFromPlayer = (m_playerTransform.position - transform.position).magnitude;

                        if(distanceFromPlayer < m_distanceFromPlayerToStartMove) {

                                // We need to move and fire

                                // Calculate monster movement
                                float translationVal = m_movementSpeed * Time.deltaTime;

                                if(!m_moveRight) {
                                        translationVal *= -1;
                                }

                                transform.position = new Vector3(transform.position.x + translationVal, transform.position.y, transform.position.z);
                                
                                // If was not in the range before this frame, alert user and start shooting.
                                if(!m_isPlayerInRange) {

                                        // Alert user and start shooting - start threaten animation
                                        m_anim.Play("threaten");
                                        if(m_canShoot) {

                                                // First shot 1 second after entering range, then
                                                // every 1.5 seconds until out of range.
                                                InvokeRepeating(SHOOTING_FUNCTION_NAME, 1.0f, 1.5f);
                                        }
                                        
                                        m_isPlayerInRange = true;
                                }

                        } else {

                                // Stop shooting and stop play countdown animation
                                m_anim.Play("idle");
                                // Cancelling by name stops every pending "Shoot" on this monster.
                                CancelInvoke(SHOOTING_FUNCTION_NAME);
                                m_isPlayerInRange = false;
                        }
                }
        }
        
        // Called when the monster should fire.
        void Shoot() {

                if(m_playerTransform && m_bullet) {

                        Vector3 shootingSpawnPos = transform.position;
                        shootingSpawnPos.y += 1.5f;
                        // Spawned 1 unit toward negative x and 1.5 up from the monster's pivot.
                        shootingSpawnPos.x -= 1;

                        Transform monsterBullet = Instantiate(m_bullet, shootingSpawnPos,Quaternion.identity);
                        monsterBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1500);

                        // Parenting to the monster makes the bullet destroyed along with it.
                        monsterBullet.SetParent(transform);
                }
        }

        void OnTriggerEnter(Collider other) {

                // Any player bullet kills in one hit and awards the fixed 100 points.
                if(other.tag == Tags.PLAYER_BULLET_TAG && !m_died) {

                        // Player destroyed monster
                        GameManager.Instance.OnPlayerShotMonster(m_scoreForMyHead);

                        MonsterDied();

                }   
        }

        // Monster destroyed, play dieing sound and effect, and destroy monster
        void MonsterDied() {

                // Destroy waits for the frame's end, so a second hit in the same step is ignored.
                if(m_died) {
                        return;
                }
                m_died = true;

                // Play clip at camera position
                Vector3 deathPosition = transform.position;
                // Effect and sound are raised 2 units above the pivot.
                deathPosition.y += 2;

                if(GameManager.Instance.m_soundOn && m_deathFX != null) {
                        AudioSource.PlayClipAtPoint(m_deathFX, deathPosition);
                }

                // Instantiate throws if no died effect is assigned.
                Instantiate(m_monsterDiedEffect, deathPosition, Quaternion.identity);
                Destroy(gameObject);
        }

    void OnCollisionEnter(Collision collision) {

                if(collision.gameObject.tag == Tags.PLAYER_TAG) {

                        // Touching the player kills the monster too; the player's own collision
                        // handler kills the player.
                        MonsterDied();
                }
    }

}
