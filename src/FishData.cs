/*
 * Describes one fish species as an editable asset and keeps the player's progress with it in
 * PlayerPrefs. Each save key is fishID plus a suffix: one holds a seen flag that becomes 1 on the
 * first catch, the other holds the heaviest weight caught so far.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FishData/Fish")]
public class FishData : ScriptableObject
{
    public string fishID;
    public string displayName;

    [Header("Depth")]
    [Space(2)]
    public float minDepth;
    public float maxDepth;

    [Space(2)]
    public float speed;
    public int coinValue;
    public int firstCatchBonus;

    [Header("Weight")]
    [Space(2)]
    public float minWeight;
    public float maxWeight;

    [Header("Visual")]
    [Space(2)]
    public Sprite seenImage;
    public Sprite unseenImage;

    public bool flipY;

    public bool HasSeenFishBefore()
    {
        return PlayerPrefs.GetInt(fishID + "_save_data", 0) == 1;
    }

    /// <summary>
    /// The stored best is 0 before any catch, so the first positive weight always counts as
    /// heavier.
    /// </summary>
    public bool IsCaughtWeightHeavier(float weight)
    {
        if (weight > GetWeight())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// SaveWeight may raise the stored best, so a caller that needs to know whether this weight is
    /// a new best must ask IsCaughtWeightHeavier before calling this.
    /// </summary>
    public void CaughtFish(float weight)
    {
        PlayerPrefs.SetInt(fishID + "_save_data", 1);
        SaveWeight(weight);
    }

    private void SaveWeight(float weight)
    {
        if (weight > GetWeight())
        {
            PlayerPrefs.SetFloat(fishID + "_weight", weight);
        }
    }

    public float GetWeight()
    {
        return PlayerPrefs.GetFloat(fishID + "_weight", 0);
    }


    /// <summary>
    /// Reads the seen flag each time, so the result changes as soon as CaughtFish runs.
    /// </summary>
    public Sprite GetImageBasedOnSeen()
    {
        if (HasSeenFishBefore())
        {
            return seenImage;
        }
        return unseenImage;
    }

    public Sprite GetSeenImage()
    {
        return seenImage;
    }

    public Sprite GetUnseenImage()
    {
        return unseenImage;
    }
}
