/*
 * Gathers UI button handlers that play a click and then load scenes, pause, resume, open a link or
 * quit. Pausing mutes all audio and stops time; resuming, and destroying this object, restore the
 * volume only when the audio preference is 1. When a start canvas is set, Start hides it after 10
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class multi_purpose_btn : MonoBehaviour { //there are a mix a btn functions

    public GameObject in_gamee_canvas;
    public GameObject pause_canvas;
    public GameObject start_canvas; 

    private AudioSource ads;

    // Use this for initialization
    void Start()
    {
        ads = GetComponent<AudioSource>();

        if (start_canvas != null)
        {
            StartCoroutine(hide_start_canvas());
        }
    }

    IEnumerator hide_start_canvas()
    {
        // Uses scaled time, so while paused this wait does not advance.
        yield return new WaitForSeconds(10);

        start_canvas.gameObject.SetActive(false);
    }

    public void scene_loader(string index)
    {
        ads.Play();

        SceneManager.LoadScene(index);
    }

    public void retry()
    {

        ads.Play();

        SceneManager.LoadScene("loading");
    }

    public void pause()
    {
        ads.Play();

        AudioListener.volume = 0;

        // Time scale 0 halts physics and scaled timers until resume.
        Time.timeScale = 0f;

        in_gamee_canvas.gameObject.SetActive(false);

        pause_canvas.gameObject.SetActive(true);
    }

    public void resume()
    {
        ads.Play();

        if (PlayerPrefs.GetInt("audio") == 1)
        {
            AudioListener.volume = 1;
        }

        // Resume sets the scale to 1.5, so play runs faster than real time after a pause.
        Time.timeScale = 1.5f;

        in_gamee_canvas.gameObject.SetActive(true);

        pause_canvas.gameObject.SetActive(false);
    }

    public void home()
    {
        // Index 0 is the first scene in the build list.
        SceneManager.LoadScene(0);
    }

    public void link(string url)
    {
        Application.OpenURL(url);
    }
    public void exit()
    {
        ads.Play();

        Application.Quit();
    }

    private void OnDestroy()
    {
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            AudioListener.volume = 1;
        }
    }
}
