/*
 * Handles menu touches: each new touch is raycast from the main camera, and hitting one of three
 * named cubes starts play, opens credits or quits. Choosing a level also sets
 * Loading_Screen.LoadingScreenOn first, true for play and false for credits.
 */
using System;
using UnityEngine;

[Serializable]
public partial class menu_cube : MonoBehaviour
{
    private GameObject play_cube, credit_cube, exit_cube;
    private RaycastHit hit;

    public virtual void Start()
    {
        play_cube = GameObject.Find("play_cube");
        credit_cube = GameObject.Find("credit_cube");
        exit_cube = GameObject.Find("exit_cube");

        // Clears the global audio pause so sound plays in the menu.
        AudioListener.pause = false;
    }

    public virtual void Update()
    {
        int cnt = Input.touchCount;

        // Only touches in the Began phase count, so holding a finger does not fire again; the
        // raycast reaches 100 units.
        for (int i = 0; i <= (cnt - 1); i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                if (Physics.Raycast(ray, out hit, 100.0f))
                {
                    if (hit.transform.gameObject == play_cube)
                    {
                        Loading_Screen.LoadingScreenOn = true;
                        Application.LoadLevel("Play!");
                    }

                    if (hit.transform.gameObject == credit_cube)
                    {
                        Loading_Screen.LoadingScreenOn = false;
                        Application.LoadLevel("Credit");
                    }

                    if (hit.transform.gameObject == exit_cube)
                        Application.Quit();
                }
            }
        }
    }
}
