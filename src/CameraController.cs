/*
 * Positions the camera each frame in one of two modes chosen by scrollCameraThroughLevel:
 * following the player's x within the level bounds, or sweeping back and forth between the level
 * markers while the menu is open. Start records the level marker x values and the starting y,
 * which later feed the scrollbar mapping and ResetCameraY. After either mode, every frame also
 * moves the scrollbar handle to the matching fraction of its track. Only x changes during play; y
 * and z are set once in Start.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject obj;
    public GameObject topCollider;
    public GameObject bottomCollider;
    [Header("Offset")]
    public float yOffset;
    public float smoothSpeedX = 0.5f;
    public float smoothSpeedY = 0.01f;
    public float zOffset = -10.0f;
    // Start is called before the first frame update
    void Start()
    {
        // Read once here, so moving the level markers later does not change the scrollbar mapping.
        startPos = levelStart.transform.position.x;
        endPos = levelEnd.transform.position.x;
        // Captured before yOffset is added, so ResetCameraY returns to the y without the offset.
        startY = transform.position.y;
        transform.position = new Vector3(obj.transform.position.x, transform.position.y + yOffset, transform.position.z + zOffset);
    }

    // Update is called once per frame
    void Update()
    {
        if(!scrollCameraThroughLevel)
            FollowObject();
        else
            ScrollThroughLevel();

        SetScrollbarToPlayer();
    }

    public bool scrollCameraThroughLevel;
    public GameObject levelStart;
    public GameObject levelEnd;
    public GameObject scrollbar;
    public GameObject scrollbarStart;
    public GameObject scrollbarEnd;
    public float scrollSpeed = 1.0f; // how fast should the camera travel through the level when menu is opened
    private bool toStart = true; // ignore, just initializing
    void ScrollThroughLevel()
    {
        if (Time.timeScale == 0) // force recalculation of ray ducasts
        {
            var t = topCollider.GetComponent<BoxCollider2D>();
            t.isTrigger = !t.isTrigger;
            t.isTrigger = !t.isTrigger;

            var b = bottomCollider.GetComponent<BoxCollider2D>();
            b.isTrigger = !b.isTrigger;
            b.isTrigger = !b.isTrigger;
        }
        // With scrollSpeed 1 the camera moves 3.5 units per unscaled second. Unscaled time keeps it
        // moving while timeScale is 0.
        Vector3 pos = new Vector3(3.5f * Time.unscaledDeltaTime, 0, 0);
        if (toStart)
        {
            transform.position -= pos * scrollSpeed;
        }
        else
        {
            transform.position += pos * scrollSpeed;
        }

        // Reaching either marker reverses the direction; the end check sits 0.1 past levelEnd.
        if (transform.position.x <= levelStart.transform.position.x + 0.1f)
        {
            toStart = false;
        }
        if (transform.position.x >= levelEnd.transform.position.x + 0.1f)
        {
            toStart = true;
        }
    }

    // on game load, set camera to original locatation
    float startY;
    public void ResetCameraY()
    {
        transform.position = new Vector3(transform.position.x, startY, transform.position.z);
    }


    void FollowObject()
    {
        Vector3 startPos = obj.transform.position + new Vector3(0, yOffset, zOffset);
        // With smoothSpeedX 0.5 the camera covers half the remaining gap per frame: from 0 toward
        // a player at 10 it goes to 5, then 7.5, then 8.75, and the result is clamped to the level
        // markers.
        float x = Vector3.Lerp(transform.position, startPos, smoothSpeedX).x;
        if (x > levelEnd.transform.position.x) x = levelEnd.transform.position.x;
        if (x < levelStart.transform.position.x) x = levelStart.transform.position.x;
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    private float startPos, endPos;

    public void ShakeCamera()
    {

    }

    public void SetScrollbarToPlayer()
    {
        // Requires levelStart and levelEnd at different x. Example: markers at 0 and 100 with the
        // camera at 25 give 0.25; a track from -2 to 2 then puts the handle at 4 * 0.25 - 2 = -1.
        float scale = (transform.position.x - startPos) / (endPos - startPos);
        float start = scrollbarStart.transform.localPosition.x;
        float end = scrollbarEnd.transform.localPosition.x;
        float pos = (end - start) * scale + start;

        scrollbar.transform.localPosition = new Vector3(pos, scrollbar.transform.localPosition.y, scrollbar.transform.localPosition.z);
    }
}
