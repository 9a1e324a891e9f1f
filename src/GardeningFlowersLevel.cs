/*
 * Holds a gardening level's grow times and its flower and vegetable sprites. Clone copies both
 * arrays and both lists, so editing the copy leaves the source intact, though the Sprite objects
 * stay shared and all four fields must be non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


[System.Serializable]
public struct GardeningFlowersLevel
{
    public int[] timesToGrowFlowers;
    public int[] timesToGrowVegetables;
    public List<Sprite> flowersToGrow;
    public List<Sprite> vegetablesToGrow;

    public GardeningFlowersLevel Clone()
    {
        return new GardeningFlowersLevel
        {
            timesToGrowFlowers = (int[])timesToGrowFlowers.Clone(),
            timesToGrowVegetables = (int[])timesToGrowVegetables.Clone(),
            flowersToGrow = new List<Sprite>(flowersToGrow),
            vegetablesToGrow = new List<Sprite>(vegetablesToGrow)
        };
    }
}
