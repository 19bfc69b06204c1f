using UnityEngine;

/// <summary>
/// Sets the player's Animator triggers for running, jumping and landing.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    private Animator m_animator;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void PlayerRun()
    {
        m_animator.SetTrigger(Tags.ANIMATION_TRIGGER_STARTRUN);
    }

    public void DidJump()
    {
        m_animator.SetTrigger(Tags.ANIMATION_TRIGGER_JUMP);
    }

    public void DidLand()
    {
        m_animator.SetTrigger(Tags.ANIMATION_TRIGGER_LANDED);
    }
}
