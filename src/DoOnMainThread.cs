using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A little bit hacky way to execute funcitons on the main thread. 
/// Extend it to handle callback on the main thread
/// </summary>
public class DoOnMainThread : MonoBehaviour
{
    /// <summary>
    /// Shared by every subclass. Whichever active instance updates first drains it, so each action
    /// runs once on the main thread. Other threads enqueue, so every use locks the queue.
    /// </summary>
    public static readonly Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();

    public void Update()
    {
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue().Invoke();
            }
        }
    }
}
