/*
 * Requests a 1280 by 720 resolution every frame, then leaves fullscreen.
 */
using UnityEngine;

public class Resolution : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

        Screen.SetResolution(1280, 720, true);
        Screen.fullScreen = false;
    }
}
