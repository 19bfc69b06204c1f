/*
 * Loads a scene asynchronously behind a loading-screen prefab, pulsing its text's alpha each frame
 * and possibly showing a banner ad. LoadScene rejects calls while a load is running, then starts a
 * coroutine that waits three seconds, loads the scene, destroys the loading screen and clears the
 * busy flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
    [SerializeField]
    private GameObject m_loadingScreenPrefab;
    private GameObject m_loadingScreenInstance;
    private Text m_loadingText;
    private bool m_bLoadingInProgress = false;

    /// <summary>
    /// Compared with Random.value, which lies in 0 to 1 inclusive, so 1.0 shows the banner on every
    /// load.
    /// </summary>
    private double BANNER_SHOW_PROBABILITY = 1.0;

    private void Update()
    {
        if(m_loadingScreenInstance!=null && m_loadingText!=null)
        {
            // PingPong(Time.time, 1) moves alpha from 0 to 1 and back every two seconds.
            m_loadingText.color = new Color(m_loadingText.color.r, m_loadingText.color.g, m_loadingText.color.b, Mathf.PingPong(Time.time, 1));
        }
    }

    public bool LoadScene(string sceneName)
    {
        if(m_loadingScreenPrefab == null)
        {
            Debug.LogError("m_loadingScreenPrefab is null. You must assign prefab in editor.");
            return false;
        }

        if(m_bLoadingInProgress)
        {
            Debug.LogWarning("Called for load scene "+ sceneName + " while already loading another scene. Return with error.");
            return false;
        }

        // Set before the coroutine starts so overlapping calls are refused until LoadNewScene
        // clears it.
        m_bLoadingInProgress = true;

        m_loadingScreenInstance = Instantiate(m_loadingScreenPrefab, Vector3.zero, Quaternion.identity);
        m_loadingText = m_loadingScreenInstance.GetComponent<LoadingScreen>().GetLoadingText();
        if (Random.value <= BANNER_SHOW_PROBABILITY)
        {
            AdmobManager.Instance.BannerManager.ShowBannerAd(true);
        }

        StartCoroutine(LoadNewScene(sceneName));

        return true;
    }

    IEnumerator LoadNewScene(string sceneName)
    {
        // The fixed three-second wait keeps the loading screen up at least that long, even for
        // fast loads.
        yield return new WaitForSeconds(3);

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone)
        {
            yield return null;
        }

        Destroy(m_loadingScreenInstance);

        // Cleared only after the load completes, so LoadScene stays refused for the whole delay
        // and load.
        m_bLoadingInProgress = false;
    }
}
