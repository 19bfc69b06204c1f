using UnityEngine;

/// <summary>
/// Step sounds share one AudioSource, so a new step cuts off the previous one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlayerSounds : MonoBehaviour {

        // Sounds used by player
        public AudioClip m_genericStepSound;
        public AudioClip m_metalStepSound;
        public AudioClip m_collectableSound;

        private AudioSource m_audioSource;

        private float m_collisionSoundEffect = 1.0f;
        public float m_stepSoundVolume = 1.0f;

        // Step sound effect can have some pitch added to make sounds more realistic
        public float m_soundEffectPitchRandomness = 0.05f;

        void Awake() {

                m_audioSource = GetComponent<AudioSource>();
        }

        /// <summary>
        /// Not called anywhere shown here; presumably called by name, so renaming it would silently
        /// stop the sound.
        /// </summary>
        void FootSound() {

                if(!GameManager.Instance.m_soundOn) {
                        return;
                }

                m_audioSource.volume = m_collisionSoundEffect * m_stepSoundVolume;

                // Put a pitch to make step sounds more realistic
                m_audioSource.pitch = Random.Range(1-m_soundEffectPitchRandomness, 1+m_soundEffectPitchRandomness);

                // Take sound clip randomly
                AudioClip taken = null;
                // Integer range gives 0 or 1, so the two clips are chosen with even odds.
                if(Random.Range(0, 2) > 0) {

                        taken = m_genericStepSound;

                } else {

                        taken = m_metalStepSound;
                }

                // If it is not null, then play it
                if(taken != null) {

                        m_audioSource.clip = taken;

                        // And do not forget to play
                        m_audioSource.Play();
                }
        }
}
