/*
 * Each physics step, moves the camera toward a fixed offset from the player at a fixed height,
 * easing rather than snapping.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    private Transform m_playerTarget;

    public float m_offsetZ = -15f;
    public float m_offsetX = -5f;
    public float m_constantY = 5f;
    public float m_cameraLerpTime = 0.05f;

    private void Awake() {
        // This throws if no object has the player tag at Awake.
        m_playerTarget = GameObject.FindGameObjectWithTag(Tags.PLAYER_TAG).transform;
    }

    private void FixedUpdate() {
        if (m_playerTarget) {
            Vector3 posNoZ = new Vector3(m_playerTarget.position.x + m_offsetX, m_constantY, m_playerTarget.position.z + m_offsetZ);
            // A factor of 0.05 closes 5% of the remaining distance per step.
            transform.position = Vector3.Lerp(transform.position, posNoZ, m_cameraLerpTime);
        }
    }
}
