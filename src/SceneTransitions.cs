/*
 * Pauses the game with Time.timeScale and plays Enter and Exit transition animations around scene
 * loads. OnEnterFinished resumes play. OnAnimationFinish loads the scene that ExitScene stored, so
 * ExitScene must run before it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneTransitions : MonoBehaviour
{
    public Animator anim;
    public float transitionTime = 1f; // both in and out time
    public bool skipInAnimation;
    private string nextScene;

    private void Awake()
    {
        // With skipInAnimation set, timeScale stays 0 until OnEnterFinished or LoadScene resets
        // it.
        Time.timeScale = 0;
        if (!skipInAnimation) EnterScene();
        Cursor.lockState = CursorLockMode.Confined;

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Exit this scene to go into next
    /// </summary>
    /// <param name="newScene"></param>
    public void ExitScene(string newScene)
    {
        // Playback speed is 1/transitionTime, so 0.5 gives speed 2 and a one-second clip finishes
        // in half a second.
        anim.speed = 1/transitionTime;
        anim.SetTrigger("Exit");
        nextScene = newScene;
    }

    private void EnterScene()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        anim.speed = 1/transitionTime;
        anim.SetTrigger("Enter");
    }

    private void LoadScene()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(nextScene);
    }

    public void OnAnimationFinish()
    {
        LoadScene();
    }

    public void OnEnterFinished()
    {
        Time.timeScale = 1;
    }

    public void EnableParts(bool enable)
    {
        foreach (var image in transform.GetComponentsInChildren<Image>())
        {
            image.enabled = enable;
        }
    }
}
