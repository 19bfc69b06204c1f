/*
 * Flips the shared GameManager.Instance.m_soundOn flag and relabels the button through a
 * ButtonTextUpdater on the same object.
 */
using UnityEngine;

using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

        // Use this for initialization
        void Start () {

                UpdateSoundButtonText();
        }

        public void ToggleSound() {

                GameManager.Instance.m_soundOn = !GameManager.Instance.m_soundOn;
                UpdateSoundButtonText();
        }

        private void UpdateSoundButtonText() {

                // Get text updater object
                ButtonTextUpdater buttonTextUpdater = GetComponent<ButtonTextUpdater>();

                if(buttonTextUpdater != null) {

                        // The label names what the next click does: while sound is on it reads
                        // "SOUND OFF".
                        buttonTextUpdater.UpdateSoundButtonText( GameManager.Instance.m_soundOn ? "SOUND OFF" : "SOUND ON");
                } else {
                        Debug.LogWarning("Can't get SoundButtonTextUpdater for sound button!");
                }
        }
}
