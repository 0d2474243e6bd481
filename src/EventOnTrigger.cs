/*
 * Passes 2D trigger contacts on to listeners. When an object whose first Collider2D is not a
 * trigger enters, triggerEvent gets that object's tag, and triggerStayEvent gets every collider
 * that stays inside.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventOnTrigger : MonoBehaviour {
    [HideInInspector]
    public StringEvent triggerEvent;
    public ColliderEvent triggerStayEvent;

    /// <summary>
    /// Awake runs before any Start, so both events already exist when other components add
    /// listeners in their Start.
    /// </summary>
    void Awake () {
        triggerEvent = new StringEvent ();
        triggerStayEvent = new ColliderEvent ();
    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    void OnTriggerEnter2D (Collider2D collision) {
        if (!collision.gameObject.GetComponent<Collider2D> ().isTrigger)
            triggerEvent.Invoke (collision.gameObject.tag);
    }

    void OnTriggerStay2D(Collider2D other) {
        triggerStayEvent.Invoke (other);
    }

    public class StringEvent : UnityEvent<string> {

    }

    public class ColliderEvent : UnityEvent<Collider2D> {

    }

}
