using UnityEngine;

public class Hook : MonoBehaviour
{
    private const float DEPTH_STEP = 5f;

    private Vector3 m_startPosition;

    private void Awake()
    {
        m_startPosition = transform.position;
        RodEvents.StartedNextReel += OnStartedNextReel;
        RodEvents.Finished += OnFinished;
        RodEvents.Restart += ResetHook;
        GameEvents.ResetGame += ResetHook;
    }

    private void OnDestroy()
    {
        RodEvents.StartedNextReel -= OnStartedNextReel;
        RodEvents.Finished -= OnFinished;
        RodEvents.Restart -= ResetHook;
        GameEvents.ResetGame -= ResetHook;
    }

    public float GetDepth()
    {
        return m_startPosition.y - transform.position.y;
    }

    private void OnStartedNextReel(bool perfect, float time, bool lastReel)
    {
        transform.position -= new Vector3(0, perfect ? DEPTH_STEP * 2 : DEPTH_STEP, 0);
    }

    /// <summary>
    /// Catches a fish of the hook's depth. Whether it is new is read before the catch pop-up saves
    /// it as seen.
    /// </summary>
    private void OnFinished()
    {
        Fish fish = FishManager.instance.GetFishAtDepth(GetDepth());
        fish.transform.position = transform.position;
        FishData data = fish.GetData();
        float weight = Random.Range(data.minWeight, data.maxWeight);
        bool isNew = !data.HasSeenFishBefore();

        GameEvents.SendFishCaught(data, isNew ? data.firstCatchBonus : 0, weight);
        if (isNew)
        {
            GameEvents.SendNewFishCaught(data);
        }
        AmbientFish.Instance.SwimOffScreen();
        fish.GetComponent<ScaleDown>().enabled = true;
    }

    private void ResetHook()
    {
        transform.position = m_startPosition;
        AmbientFish.Instance.ClearFishList();
    }
}
