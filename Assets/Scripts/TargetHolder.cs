using UnityEngine;

public class TargetHolder : MonoBehaviour
{

    /// <summary>
    /// Static, so the chosen goal and level stay readable from any scene.
    /// </summary>
    public static Target target;
    public static int level;
    // Use this for initialization
    void Start()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
