using Core.Utils;
using UnityEngine;

public class GameDataBase : MonoSingleton<GameDataBase>
{
    [SerializeField]
    private ReelData m_reelData;

    [SerializeField]
    private UpgradeCosts m_upgradeCosts;

    public ReelData ReelData => m_reelData;

    public UpgradeCosts UpgradeCosts => m_upgradeCosts;
}
