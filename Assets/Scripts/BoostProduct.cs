/*
 * Serializable shop entry describing a boost, its icon, counts and gem prices.
 */
using System;
using UnityEngine;

[Serializable]
public class BoostProduct
{
    public BoostType type;
    public Sprite icon;
    public string description;
    public int[] count;
    public int[] GemPrices;
}
