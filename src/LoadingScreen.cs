/*
 * Exposes a loading-screen Text set in the editor, and logs an error at Start if it was left
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    [SerializeField]
    private Text m_loadingText;

    void Start() {
        if (m_loadingText == null){
            Debug.LogError("You must set m_loadingText in editor.");
        }
    }

    public Text GetLoadingText() {
        return m_loadingText;
    }
}
