/*
 * Pages an Image through a sprite array, with Next and Back stepping an index clamped to its ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;
    int i;

    public void Next()
    {
        i++;
        i =Mathf.Clamp(i, 0, sprites.Length - 1);
        SetImage();

    }

   public void Back()
    {
        i--;
        
        i =Mathf.Clamp(i, 0, sprites.Length-1);
        SetImage();

    }

    private void SetImage()
    {
        image.sprite = sprites[i];
        // Resizes the Image to the current sprite's own dimensions.
        image.SetNativeSize();

    }
}
