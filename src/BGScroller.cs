/*
 * Scrolls this object's material texture sideways while a game is running, switching on and off
 * with the GameManager's start and stop events.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour {

    private Renderer m_renderer;

    [HideInInspector]
    public bool m_canScroll;
    public float m_offsetSpeed = -0.06f;

    private void Awake() {
        m_renderer = GetComponent<MeshRenderer>();
    }

    private void OnEnable() {
        GameManager.GameStartedEvent += OnGameStart;
        GameManager.GameStoppedEvent += OnGameStop;
    }

    /// <summary>
    /// Unsubscribing here stops the events from calling this component while it is disabled.
    /// </summary>
    private void OnDisable() {
        GameManager.GameStartedEvent -= OnGameStart;
        GameManager.GameStoppedEvent -= OnGameStop;
    }

    // Update is called once per frame
    private void Update() {
        if (m_canScroll) {
            // With the default negative speed the offset grows over time, and scaling by deltaTime
            // keeps the rate independent of frame rate.
            m_renderer.material.mainTextureOffset -= new Vector2(m_offsetSpeed * Time.deltaTime, 0f);
        }
    }

    private void OnGameStart() {
        m_canScroll = true;
    }

    private void OnGameStop() {
        m_canScroll = false;
    }
}
