using UnityEngine;

/// <summary>
/// Get a random item from a weighted list.
/// </summary>
public class GetRandomFromWeightedList
{
    /// <summary>
    /// Get a random item given a weighted list, i.e Bomb item == 5, cosmetic item == 1. The bomb has 5x higher chance to be returned.
    /// </summary>
    /// <param name="list"></param>
    public static WeightedInterface GetRandomItem(WeightedInterface[] list)
    {
        //Get total chance
        var chanceRange = GetTotalWeight(list);



        //get random from this range
        var chance = Random.Range(0f, chanceRange);

        //then  return this item from list
        var itemSelected = list[0];


        // Subtracts each weight until the roll falls inside one, e.g. weights 5 and 1 with a roll
        // of 5.5 skip the first and pick the second.
        foreach (var listItem in list)
        {
            if (chance < listItem.Chance)
            {
                
                itemSelected = listItem;
                
                break;
            }
            else
            {
                chance -= listItem.Chance;
            }
        }

        // Indexing list[0] above throws on an empty array; if the roll is never below a weight,
        // the first item is returned.
        return itemSelected;
    }

    //get total Chance(to random multiply by in)
    private static float GetTotalWeight(WeightedInterface[] list)
    {
        var totalChance = 0f;
        foreach (var item in list)
        {
            totalChance += item.Chance;
        }

        return totalChance;
    }
}
