/*
 * Cycles three lamp objects through green, orange, red, orange for as long as the component is
 * enabled, with only one lamp lit at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class light_traffic : MonoBehaviour {

    public int time; //time the light es on

    public int orange_life; //orange light life

    public GameObject red_light;
    public GameObject orange_light;
    public GameObject green_light;

    private int _timer;


    // Use this for initialization
    void Start ()
    {
        // With time 10 and orange_life 3, _timer is 7: green and red each last 7 seconds, and each
        // orange phase lasts 10 minus 7, which is 3.
        _timer = time - orange_life;

        StartCoroutine(loop());
    }
	
	IEnumerator loop ()
    {
        while (enabled)
        {
            green_light.gameObject.SetActive(true);

            orange_light.gameObject.SetActive(false);

            red_light.gameObject.SetActive(false);

            yield return new WaitForSeconds(_timer);

            green_light.gameObject.SetActive(false);

            orange_light.gameObject.SetActive(true);

            red_light.gameObject.SetActive(false);

            // time minus _timer equals orange_life, so both orange phases use that length.
            yield return new WaitForSeconds(time - _timer);

            green_light.gameObject.SetActive(false);

            orange_light.gameObject.SetActive(false);

            red_light.gameObject.SetActive(true);

            // Red lasts as long as green.
            yield return new WaitForSeconds(_timer);

            green_light.gameObject.SetActive(false);

            orange_light.gameObject.SetActive(true);

            red_light.gameObject.SetActive(false);

            yield return new WaitForSeconds(time - _timer);
        }
    }
}
