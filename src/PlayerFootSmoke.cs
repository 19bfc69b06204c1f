using UnityEngine;

public class PlayerFootSmoke : MonoBehaviour {

        // Effect of smoke on the floor when user moves or jumps
        public GameObject m_smokeEffect;
        
        // Used to know if this object (non rigid body) has entered trigger
        public GameObject m_smokePosition;

        /// <summary>
        /// The smoke appears only while the marker object is active.
        /// </summary>
        void OnTriggerEnter(Collider col) {

                // Player entered trigger - is it the right platform?
                if(col.gameObject.tag == Tags.PLATFORM_TAG) {

                        if(m_smokePosition.activeInHierarchy && m_smokeEffect != null) {
        
                                // Create smoke effect at new position
                                Instantiate(m_smokeEffect, m_smokePosition.transform.position, Quaternion.identity);
                        }
                }
        }
}
