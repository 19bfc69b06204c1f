/*
 * Sweeps trigger contacts: platforms are deactivated so the pool can reuse them, while health
 * pickups and monsters are destroyed.
 */
using UnityEngine;

public class Collector : MonoBehaviour {

    private void OnTriggerEnter(Collider other) {
        // Deactivate platform
        if (other.tag == Tags.PLATFORM_TAG) {
            other.gameObject.SetActive(false);
        }
        //Destroy Collectables
        if (other.tag == Tags.HEALTH_TAG || other.tag == Tags.MONSTER_TAG) {
            Destroy(other.gameObject);
        }
    }
}
