/*
 * Plays the active boost's effect at this object's position, then applies the boost to its square:
 * Random_color recolors the normal items around it, and Bomb destroys the square's item. It then
 * restarts match finding, plays an explosion sound and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoostAnimation : MonoBehaviour
{
    GameObject particle;
    public Square square;

    public void ShowEffect()
    {
        Debug.Log("Type - " + LevelManager.THIS.ActivatedBoost.type);
        if (LevelManager.THIS.ActivatedBoost.type == BoostType.Random_color)
        {
            particle = Instantiate(LevelManager.THIS.SpiralEffectPrefab, transform.position, Quaternion.identity);
        }
        else
        {
            // Any boost other than Random_color uses the blast bomb prefab loaded from Resources.
            particle = Instantiate(Resources.Load("Prefabs/Effects/BlastBomb"), transform.position, Quaternion.identity) as GameObject;
        }
           
       
        Destroy(particle, 1);
    }

    public void OnFinished(BoostType boostType)
    {

        if (boostType == BoostType.Random_color)
        {
            List<Item> itemsAround = LevelManager.THIS.GetItemsAround(square);

            foreach (Item item in itemsAround)
            {
                if (item != null && item.currentType == ItemType.NORMAL)
                    item.GenColor(-1, true);
            }
        }

        if (boostType == BoostType.Bomb)
        {
            square.item.DestroyItem(false, string.Empty, false, false);
        }

        // Run on the manager, because this object's coroutines stop when it is destroyed below.
        LevelManager.THIS.StartCoroutine(LevelManager.THIS.FindMatchDelay());
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.explosion);
        Destroy(this.gameObject);
    }
}
