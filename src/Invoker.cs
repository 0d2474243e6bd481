using System.Collections.Generic;
using UnityEngine;

public delegate void Invokable();

public class Invoker : MonoBehaviour
{
    // Calls waiting for their due time, shared by all Invokers. The time is unscaled, so a call
    // made while the game is paused still runs.
    private static List<KeyValuePair<float, Invokable>> delayedCalls = new List<KeyValuePair<float, Invokable>>();

    public static void InvokeDelayed(Invokable call, float delay)
    {
        delayedCalls.Add(new KeyValuePair<float, Invokable>(Time.unscaledTime + delay, call));
    }

    // Runs each due call once, whichever Invoker updates first.
    protected void Update()
    {
        foreach (var delayedCall in delayedCalls.FindAll(call => call.Key <= Time.unscaledTime))
        {
            delayedCalls.Remove(delayedCall);
            delayedCall.Value();
        }
    }
}
