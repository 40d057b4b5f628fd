using System;
using UnityEngine;

// The player character: its alias (the name the heroines call the player), vitality, and move/animation kinds.
public partial class Player : MonoBehaviourSingleton<Player>
{
    public enum eMoveType { Left, Right }
    public enum eAnimIndex { Normal, Bowstring }

    // Called when a payment leaves the player without gold.
    public static Action OnGoldValueZero;

    // The player's vitality is the vitality cost
    public static int Vitality
    {
        get => Costs.GetHaveAmount(Obmelia.CostID.Vitality);
        set
        {
            var have = Vitality;
            if (value > have) Costs.GainCost(Obmelia.CostID.Vitality, value - have);
            else Costs.UseCost(Obmelia.CostID.Vitality, have - value);
        }
    }

    static Obmelia.PlayScene.CostManager Costs => Obmelia.PlayScene.CostManager.Instance;

    // A player character is in the scene and active.
    public static bool IsValid() => Instance != null && Instance.isActiveAndEnabled;

    public string Alias => Obmelia.DataRepositoryManager.Instance?.GetPlayerData()?.Name ?? string.Empty;
}
