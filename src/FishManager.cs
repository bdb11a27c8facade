using UnityEngine;

public class FishManager : MonoBehaviour
{
    public static FishManager instance;

    [SerializeField]
    private Fish m_fishPrefab;

    [SerializeField]
    private FishData[] m_fishData;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The first fish whose depth range holds the depth, else the one whose range is nearest.
    /// </summary>
    public Fish GetFishAtDepth(float depth)
    {
        FishData found = null;
        float foundDistance = float.MaxValue;
        foreach (FishData data in m_fishData)
        {
            float distance = Mathf.Max(0, Mathf.Max(data.minDepth - depth, depth - data.maxDepth));
            if (distance < foundDistance)
            {
                found = data;
                foundDistance = distance;
            }
        }
        Fish fish = Instantiate(m_fishPrefab, transform);
        fish.SetData(found);
        return fish;
    }
}
