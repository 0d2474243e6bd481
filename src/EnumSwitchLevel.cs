/*
 * When the object named "Player" enters the trigger, advances the LevelSwitcher and plays the
 * "Enum" animation, on every entry.
 */
using UnityEngine;

public class EnumSwitchLevel : MonoBehaviour
{
    public LevelSwitcher switcher; // setting from editor
    private Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.name == "Player")
        {
            switcher.SwitchThrough();
            anim.Play("Enum");  // let enum swipe away
        }
    }
}
