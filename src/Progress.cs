/*
 * Shares capture flags through a static instance and, when started, has the main menu object
 * refresh its display from them.
 */
using UnityEngine;

public class Progress : MonoBehaviour
{
    public static Progress progress;
    public bool[] entitiesCaptured;
    public bool[] entitiesCapturedSpoted;

    void Start()
    {
        // Assigned before the refresh call, because RefreshProgress reads its flags through this
        // static field.
        progress = this;
        if (GameObject.Find("MainMenu Script"))
        {
            GameObject.Find("MainMenu Script").GetComponent<MainMenu>().RefreshProgress();
        }
        else {
            Debug.Log("MainMenu Script not founded!");
        }
    }

}
