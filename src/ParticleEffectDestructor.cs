/*
 * Destroys its GameObject m_time seconds after Start, 1.5 by default, by waiting in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEffectDestructor : MonoBehaviour {   

    public float m_time = 1.5f;

    private void Start() {
        StartCoroutine(DestroyEffect());
    }

    private IEnumerator DestroyEffect() {
        yield return new WaitForSeconds(m_time);
        Destroy(gameObject);
    }
}
