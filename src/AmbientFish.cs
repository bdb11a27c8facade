/*
 * Keeps a set of ambient fish swimming around the hook. Each frame it destroys fish that have
 * risen more than 10 units above the hook. It then tops the list back up to six with fish that
 * FishManager picks for the hook's current depth, placed below and to the side of it.
 * ClearFishList destroys every tracked fish and empties the list. SwimOffScreen passes the call on
 * to each fish but leaves them in the list.
 */
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

public class AmbientFish : MonoSingleton<AmbientFish>
{
    [SerializeField]
    private Hook m_hook;

    private List<Fish> m_fish = new List<Fish>();

    protected override void Init()
    {
        
    }

    public void ClearFishList()
    {
        if (m_fish != null)
        {
            foreach (var fish in m_fish)
            {
                Destroy(fish.gameObject);
            }

            m_fish.Clear();
        }
    }

    public void SwimOffScreen()
    {
        if (m_fish != null)
        {
            foreach (var fish in m_fish)
            {
                fish.SwimOffScreen();
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        List<Fish> listToDestroy = new List<Fish>();
        int aliveFish = 0;

        for (int i = 0; i < m_fish.Count; ++i)
        {
            Fish fish = m_fish[i];
            // A fish counts as left behind once it is more than 10 world units above the hook.
            if (fish.transform.position.y - m_hook.transform.position.y > 10)
            {
                listToDestroy.Add(fish);
                Destroy(fish.gameObject);
            }
            else
            {
                aliveFish++;
            }
        }

        // Removal happens after the indexed loop so the loop never skips entries while the list
        // shrinks.
        for(int i = 0; i < listToDestroy.Count; ++i)
        {
            m_fish.Remove(listToDestroy[i]);
        }

        // Starts from the survivor count, so with 4 fish left exactly 2 new ones are spawned.
        for (; aliveFish < 6; ++aliveFish)
        {
            Fish fish = FishManager.instance.GetFishAtDepth(m_hook.GetDepth());
            Vector3 position = m_hook.transform.position;
            position += new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(-12.0f, -6.0f), 0);
            // Keeps the world x at least 1 unit from zero on the side it already lies, e.g. -0.3
            // becomes -1 and 0.4 becomes 1.
            if (position.x < 0)
            {
                position.x = Mathf.Min(position.x, -1);
            }
            else
            {
                position.x = Mathf.Max(position.x, 1);
            }
            fish.SetSpawnPoint(position);
            fish.SetAmbient();
            m_fish.Add(fish);
        }
    }
}
