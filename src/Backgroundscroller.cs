/*
 * Moves this object opposite to how far the player has moved since Start, which gives a parallax
 * effect. Start records both starting positions, and Update rebuilds the position from them every
 * frame while keeping z unchanged.
 */
using UnityEngine;

public class Backgroundscroller : MonoBehaviour
{
    public float moveSpeedX = 10f;
    public float moveSpeedY = 5f;
    public GameObject player;

    private float startPosX, startPosY;
    private float playerStartPosX, playerStartPosY;

    // Start is called before the first frame update
    void Start()
    {
        playerStartPosX = player.transform.position.x;
        playerStartPosY = player.transform.position.y;

        startPosX = transform.position.x;
        startPosY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is the player's travel, reversed, times 0.1 times the speed. With moveSpeedX
        // 10, a player who moves 2 to the right shifts this object by (0 - 2) * 0.1 * 10 = -2.
        transform.position = new Vector3(startPosX + ((playerStartPosX - player.transform.position.x) * 0.1f) * moveSpeedX,
            startPosY + ((playerStartPosY - player.transform.position.y) * 0.1f) * moveSpeedY, transform.position.z);
    }
}
