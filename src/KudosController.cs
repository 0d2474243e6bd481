/*
 * Keeps a running kudos count and shows it: increment adds one, addKudos adds any amount, and both
 * are ignored once stopCounting is set. Every accepted change replays the KudoSpin animation and
 * rewrites the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class KudosController : MonoBehaviour
{
    public Animator animator;
    public Text text;

    [HideInInspector]
    public bool stopCounting;
    int amount;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void increment()
    {
        if (!stopCounting)
        {
            amount++;
            updateDisplay();
        }
    }

    public void addKudos(int kudosAmount)
    {
        if (!stopCounting)
        {
            amount += kudosAmount;
            updateDisplay();
        }
    }

    /// <summary>
    /// The label is the count followed by " Kudos", so an amount of 7 shows "7 Kudos".
    /// </summary>
    void updateDisplay()
    {
        animator.Play("KudoSpin");
        text.text = amount + " Kudos";
    }

    public int GetAmount()
    {
        return amount;
    }
}
