using UnityEngine;

// Audio source on this object is played when scene is loaded
[RequireComponent(typeof(AudioSource))]
public class OnAwakeSoundPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {

                AudioSource onAwakeAudioSrc = GetComponent<AudioSource>();

                // Play it
                if(onAwakeAudioSrc != null && GameManager.Instance.m_soundOn) {

                        // The sound setting is read only once, when the object starts.
                        onAwakeAudioSrc.Play();
                }
        }
}
