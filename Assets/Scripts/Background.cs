/*
 * On each enable, shows the first picture once a level manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour {

    public Sprite[] pictures;

    void OnEnable()
    {
        if (LevelManager.THIS != null)
            GetComponent<Image>().sprite = pictures[0];
    }

    

}
