using UnityEngine;

public class RainDrop : MonoBehaviour
{
    [HideInInspector]
    public bool dead;
    public KudosController controller;
    public CoinRain coinRain;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
