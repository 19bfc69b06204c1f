/*
 * Each frame, scales this object to cover the background camera's visible area.
 */
using UnityEngine;

public class BGScreenFitter : MonoBehaviour {

    [SerializeField]
    private Camera m_BGCamera;

    // Update is called once per frame
    private void Update () {
        float height = m_BGCamera.orthographicSize * 2;
        // Example: an orthographicSize of 5 on a 1920x1080 screen gives height 10 and width about
        // 17.8.
        float width = height * Screen.width / Screen.height;

        transform.localScale = new Vector3(width / 10, 0.1f, height / 10);
    }
}
