/*
 * Keeps a bullet at its spawn height and plays its sound once when sound is on. It destroys the
 * bullet after its lifetime or when it touches a monster, the player or any bullet.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour {

    private float m_startY;
    public float m_lifeTime = 5f;

    // Use this for initialization
    private void Start() {
        // Recorded here so that LateUpdate can pin the bullet to this Y every frame.
        m_startY = transform.position.y;

        AudioSource audio = GetComponent<AudioSource>();
        if (audio != null && GameManager.Instance.m_soundOn) {
            audio.loop = false;
            audio.Play();
        }

        // This timed destroy removes bullets that never hit anything.
        Destroy(gameObject, m_lifeTime);
    }

    // Update is called once per frame
    private void LateUpdate() {
        // Fix bullet y position
        transform.position = new Vector3(transform.position.x, m_startY, transform.position.z);
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == Tags.MONSTER_TAG ||
            other.tag == Tags.PLAYER_TAG ||
            other.tag == Tags.MONSTER_BULLET_TAG ||
            other.tag == Tags.PLAYER_BULLET_TAG) {

            Destroy(gameObject);
        }
    }
}
