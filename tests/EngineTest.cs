/*
 * Gives every test class a fresh host and shared helpers. The constructor resets the engine,
 * clears the static cheat event and clears Invoker's private queue of delayed calls. The helpers
 * build objects, deliver contacts and step frames of 0.02 s. Because this state is static, the
 * assembly attribute runs tests one at a time.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene: the engine's statics and the scripts' own are reset.
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
        CheatList.cheatsUpdateEvent = null;
        ((IList)typeof(Invoker).GetField("delayedCalls", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    protected static void Frames(float seconds)
    {
        // The 0.001 margin stops float drift from adding a frame: Frames(0.04) steps exactly two
        // frames even if t sums to just under 0.04.
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
            Host.Frame(0.02f);
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, string tag = "Untagged") =>
        Example.Make(name, x, y, parent, active, tag);

    protected static BoxCollider2D Box(GameObject obj, bool trigger = false) => Example.Collider<BoxCollider2D>(obj, trigger);

    // A contact as the host delivers it.
    protected static void Enter(GameObject obj, Collider2D other) => obj.SendMessage("OnTriggerEnter2D", other);

    protected static void Collide(GameObject obj, Collider2D other) => obj.SendMessage("OnCollisionEnter2D", new Collision2D(other));

    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Frame(0.02f);
        Input.SetKey(key, false);
    }
}
