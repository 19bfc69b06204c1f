/*
 * Reward prompt that GameOverPanel activates. OK asks AdmobManager to play a reward video and then
 * hides the dialog. Cancel only hides it.
 */
using UnityEngine;

using UnityEngine.UI;

public class RewardDialogPanel : MonoBehaviour {

        void Start() {

        }

        public void OnCancel() {

                gameObject.SetActive(false);
        }

        public void OnOK() {

                Debug.Log("TRYING TO SHOW REWARD VIDEO!");

                // Show video with reward
                AdmobManager.Instance.RewardVideoManager.ShowRewardVideo();

                gameObject.SetActive(false);
        }
}
