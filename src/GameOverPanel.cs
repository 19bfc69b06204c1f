using UnityEngine;

using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour {

        [SerializeField]
        private RewardDialogPanel m_rewardDialogPanel;

        [SerializeField]
        private Text m_homeButtonText;
        [SerializeField]
        private Text m_messageText;

        /// <summary>
        /// Health captured when the reward dialog opens, so a later data change can be compared
        /// against it.
        /// </summary>
        private int m_prevLifeCount;

        void Start() {

                // Reward dialog panel is disabled at start
                if(m_rewardDialogPanel) {

                        m_rewardDialogPanel.gameObject.SetActive(false);
                }
        }

        void Update() {
        
                // Relabels the home button every frame: RESUME while lives remain, else MAIN MENU.
                if(GameManager.Instance.m_health > 0) {

                        // If there is some lifes then user can continue, otherwise it should return to main menu
                        if(m_homeButtonText) {

                                m_homeButtonText.text = "RESUME";

                        } else {
                                Debug.LogWarning("You need set m_homeButtonText in editor!");
                        }
                } else if(m_homeButtonText) {

                        m_homeButtonText.text = "MAIN MENU";
                }

        }

        void OnEnable(){

                // Subscribed only while the panel is active, so hidden panels do not react to data
                // changes.
                GameManager.GameDataChangedEvent += RefreshPanelMessage;
        }

        void OnDisable(){

                GameManager.GameDataChangedEvent -= RefreshPanelMessage;
        }

        void RefreshPanelMessage()
        {
            // Init displayed message

                if(m_messageText != null) {

                        // Any rise in health since the reward dialog opened counts as earned
                        // lives; e.g. 0 before and 3 after shows "YOU EARNED 3 EXTRA LIVES".
                        if(m_prevLifeCount < GameManager.Instance.m_health) {

                        m_messageText.text = "YOU EARNED " + (GameManager.Instance.m_health - m_prevLifeCount) + " EXTRA LIVES";

                } else {

                        // Shown while health has not risen since the reward dialog opened.
                        m_messageText.text = "SORRY, NOTHING EARNED. TRY AGAIN!";
                        }
                } else {

                        Debug.Log("m_messageText is null! set it up in editor.");
                }
        }

        public void OnEarnRewardsButtonClick() {

                // Baseline must be taken before the video can grant lives.
                m_prevLifeCount = GameManager.Instance.m_health;
                m_rewardDialogPanel.gameObject.SetActive(true);
        }

      	public void OnHomeButtonClick() {

                // Play animation of going to the next level
                if(GameManager.Instance.m_health > 0) {

                        // With lives left the player continues, with a zero delay.
                        GameManager.Instance.ProcessDeadState(0.0f);

                } else {

            // Show interstitial, return to main menu and restart the game
            AdmobManager.Instance.InterstitialManager.ShowInterstitial();
                        // The interstitial is requested before leaving, so it shows over the menu
                        // transition.
                        GameManager.Instance.OnBackToMainMenu();
                }

                // Close panel
                gameObject.SetActive(false);
        }
}
