using UnityEngine;

public class Rotator : MonoBehaviour {

        [SerializeField]
        private float m_rotSpeed = 3;

        // Update is called once per frame
        void Update () {
                // Degrees per second around world-up, independent of frame rate.
                transform.Rotate(Vector3.up, Time.deltaTime * m_rotSpeed);
        }
}
