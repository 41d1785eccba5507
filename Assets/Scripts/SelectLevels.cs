using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty behaviour; it holds no level-selection logic yet.
/// </summary>
public class SelectLevels : MonoBehaviour
{
   
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
