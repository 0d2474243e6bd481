using UnityEngine;

public class PlayerSideCheck : MonoBehaviour
{
    public CharacterController2D charController;
    public string name = "left";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // checks if player can 'stick' to wall
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!collision.isTrigger)
        {
            charController.SideCheck(name, true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.isTrigger)
        {
            charController.SideCheck(name, false);
        }
    }
}
