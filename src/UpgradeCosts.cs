/*
 * Asset of upgrade prices: index n holds the cost of reaching rod level n.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "UpgradeCost")]
public class UpgradeCosts : ScriptableObject {
    public int[] CostLevels;
}
