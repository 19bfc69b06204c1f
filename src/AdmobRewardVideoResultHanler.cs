/*
 * Listens for the reward video's earned-health event and, because the handler may run on another
 * thread, queues the game update onto the shared DoOnMainThread queue. Update drains that queue
 * and starts a coroutine that reports the amount to the game manager as a health pickup.
 */
using System.Collections;
using UnityEngine;

public class AdmobRewardVideoResultHanler : DoOnMainThread
{
    #region Handlers

    private void OnEnable()
    {
        RewardVideoManager.UpdateEarnedHealthEvent += UpdateEarnedHealth;
    }

    private void OnDisable()
    {
        RewardVideoManager.UpdateEarnedHealthEvent -= UpdateEarnedHealth;
    }

    public IEnumerator PushHealthUpdateToTheMainThread(double amount)
    {
        GameManager.Instance.OnPlayerPickedCollectable(CollectableType.Health, amount);
        yield return null;
    }

    public void UpdateEarnedHealth(double amount)
    {
        lock (ExecuteOnMainThread)
        {
            ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(PushHealthUpdateToTheMainThread(amount));
            });
        }
    }

    #endregion
}
