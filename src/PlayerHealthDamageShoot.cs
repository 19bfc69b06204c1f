using UnityEngine;
using System.Collections;

using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody))]
public class PlayerHealthDamageShoot : MonoBehaviour {

        /// <summary>
        /// Shots per series; each shot restarts the reload timer, which refills the full series.
        /// </summary>
        [SerializeField]
        private int m_shotsInSeries = 3;

        [SerializeField]
        private float m_reloadSeconds = 2.0f;

        [SerializeField]
        private Transform m_playerBullet;
        [SerializeField]
        private GameObject m_diedEffect;
        [SerializeField]
        private AudioClip m_deathFX;

        private LevelGeneratorPooling m_levelGeneratorPooling;
        /// <summary>
        /// How far the more-platforms trigger jumps ahead each time the player reaches it.
        /// </summary>
        private float m_distanceBeforeNewPlatforms = 120;

        private bool m_canShoot;
        private Button m_shootButton;

        private int m_shotsLeft;
        private Coroutine m_reloadCoroutine;

        /// <summary>
        /// Set by Fire1 in Update or by the Shoot button and consumed in FixedUpdate, so a press
        /// between physics steps is not lost and a tap that is both fires once.
        /// </summary>
        private bool m_shotButtonPressed;

        void Awake() {

                // Throws at startup if the level generator object is absent from the scene.
                m_levelGeneratorPooling = GameObject.Find(Tags.LEVELGENERATOR_GAME_OBJ).GetComponent<LevelGeneratorPooling>();

                m_shootButton = GameObject.Find(Tags.SHOOT_BUTTON_OBJ).GetComponent<Button>();
                if(m_shootButton) {

                        // Clears earlier listeners so a respawned player does not leave a stale
                        // handler firing twice.
                        m_shootButton.onClick.RemoveAllListeners();
                        m_shootButton.onClick.AddListener(() => {m_shotButtonPressed = true;} );
                        // Stays disabled until the game-started event.
                        m_shootButton.interactable = false;
                }

                m_shotsLeft = m_shotsInSeries;
        }

        void OnEnable() {

                GameManager.GameStartedEvent += OnGameStarted;
        }

        void OnDisable() {

                GameManager.GameStartedEvent -= OnGameStarted;
        }

        void OnGameStarted() {

                m_canShoot = true;
                m_shootButton.interactable = true;
        }

        // Update is called once per frame
        void Update () {

                if(Input.GetButtonDown("Fire1")) {
        
                        // Shoot button pressed
                        m_shotButtonPressed = true;
                }
        }

        void FixedUpdate() {

                if(m_shotButtonPressed) {

                        m_shotButtonPressed = false;
                        Fire();
                }
        }

        void Fire() {

                // Fire if bullet object is not null
                DoShoot();
        }

        void DoShoot() {

                // Shoot
                if(m_playerBullet && m_canShoot && m_shotsLeft > 0) {

                        // The previous reloading coroutine was not completed, stop it
                        if(m_reloadCoroutine != null) {
                                StopCoroutine(m_reloadCoroutine);
                        }

                        // Create the bullet game object at the shooting spawn position of player.
                        Vector3 shootingSpawnPos = transform.position;
                        // Spawned 1 unit ahead in x and 1.5 up.
                        shootingSpawnPos.x++;
                        shootingSpawnPos.y += 1.5f;

                        Transform bullet = Instantiate(m_playerBullet, shootingSpawnPos, Quaternion.identity);
                        bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1500);

                        // Set player as bullet parent
                        bullet.SetParent(transform);

                        // Decrease shots left variable before starting reloading
                        m_shotsLeft--;

                        // Disable after last shot
                        if(m_shotsLeft <= 0) {
                        
                                m_shootButton.interactable = false;
                        }

                        m_reloadCoroutine = StartCoroutine(Reload());
                }
        }

        IEnumerator Reload() {

                yield return new WaitForSeconds(m_reloadSeconds);

                // Update shots left event to 3 if there is three bullets..
                m_shotsLeft += m_shotsInSeries - m_shotsLeft;

                // Set shooting button interactable again
                m_shootButton.interactable = true;
                m_reloadCoroutine = null;
        }

        void OnTriggerEnter(Collider other) {

                if(other.tag == Tags.MONSTER_BULLET_TAG) {

                        // Play clip at player position
                        Vector3 diedPosition = transform.position;
                        diedPosition.y += 2;

                        if(GameManager.Instance.m_soundOn && m_deathFX != null) {
                                AudioSource.PlayClipAtPoint(m_deathFX, diedPosition);
                        }

                        Instantiate(m_diedEffect, diedPosition, Quaternion.identity);

                        // Player destoryed by bullet, play died animation
                        Death(true);
                }

                if(other.tag == Tags.BOUNDS_TAG) {

                        // Player out of scene, destroy him without effect
                        Death(false);
                }

                if(other.tag == Tags.HEALTH_TAG) {

                        // Notify that user got more health power
                        OnHealthPicked();

                        Destroy(other.gameObject);
                }

                if(other.tag == Tags.MORE_PLATFORMS_TAG) {

                        // Move "more platforms" trigger object
                        Vector3 moreObjPos = other.transform.position;
                        // Moves the trigger ahead so the next batch is requested one stretch
                        // later, e.g. a trigger at x 100 moves to x 220.
                        moreObjPos.x += m_distanceBeforeNewPlatforms;
                        other.transform.position = moreObjPos;


                        // Call pooling to generate more platforms here
                        if(m_levelGeneratorPooling != null) {

                                m_levelGeneratorPooling.PoolPlatforms();
                        }
                }
        }

        void OnHealthPicked() {

                // Play pick up sound
                AudioClip pickUpSound = GetComponent<PlayerSounds>().m_collectableSound;

                if(pickUpSound != null && GameManager.Instance.m_soundOn) {

                        AudioSource.PlayClipAtPoint(pickUpSound, transform.position);
                }

                GameManager.Instance.OnPlayerPickedCollectable(CollectableType.Health, 1);
        }

        /// <summary>
        /// The flag is unused; every death takes the same path.
        /// </summary>
        void Death(bool playDeathAnimation) {

                                GameManager.Instance.OnPlayerDied();

                                // The game manager is told of the death before the player object
                                // goes away.
                                Destroy(gameObject);
        }

        void OnCollisionEnter(Collision collision) {

                if(collision.gameObject.tag == Tags.MONSTER_TAG) {

                        Death(false);
                }
        }
}
