/*
 * Exposes an integer array, BossHealth, for values set in the inspector.
 */
using UnityEngine;

public class BossPower : MonoBehaviour {

    public int[] BossHealth;


    void Start()
    {
    

    }


    void Update()
    {
      
    
    }




    public void SaveCounter()
    {
       
    }
}
