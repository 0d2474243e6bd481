/*
 * Invoker subclass whose Die fires deathEvent, while Update forwards to the base Update every
 * frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeathObject : Invoker
{
    // events
    protected UnityEvent deathEvent;//invoked when player dies


    void Awake()
    {
        deathEvent = new UnityEvent();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public void Die()
    {
        deathEvent.Invoke();
    }
}
