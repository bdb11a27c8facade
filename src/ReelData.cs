/*
 * Asset listing each bar's duration in seconds and success percentage, indexed by bar.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ReelData")]
public class ReelData : ScriptableObject {

    [System.Serializable]
    public struct Level
    {
        public float Time;
        public float SucessPercentage;

    }

    public Level[] ReelLevels;
}
