using UnityEngine;

public class SetHalfResolution : MonoBehaviour
{

    [SerializeField]
    private float factor = 0.5f;

    private int screeWidth;

    private int screenHeingth;
    // Start is called before the first frame update
    void Start()
    {
        // Scales the monitor's current resolution by factor, rounding up; 1920x1080 at 0.5 gives
        // 960x540.
        Screen.SetResolution(Mathf.CeilToInt(Screen.currentResolution.width * factor), Mathf.CeilToInt(Screen.currentResolution.height * factor), true);
    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
