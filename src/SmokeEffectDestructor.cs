/*
 * Destroys its GameObject once the attached particle system's constant start lifetime has passed
 * after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokeEffectDestructor : MonoBehaviour {

    private float m_particleTime = 5f;

    private void Awake() {
        // Runs before Start, so this replaces the 5-second default before the coroutine reads it.
        m_particleTime = gameObject.GetComponent<ParticleSystem>().main.startLifetime.constant;
    }
    private void Start() {
        StartCoroutine(DestroyEffect());
    }

    private IEnumerator DestroyEffect() {
        yield return new WaitForSeconds(m_particleTime);
        Destroy(gameObject);
    }
}
