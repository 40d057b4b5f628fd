using System;
using UnityEngine;

// The player character: its alias (the name the heroines call the player), vitality, and move/animation kinds.
public partial class Player : MonoBehaviourSingleton<Player>
{
    public enum eMoveType { Left, Right }
    public enum eAnimIndex { Normal, Bowstring }

    public const int MaxVitality = 100;

    // Called when a payment leaves the player without gold.
    public static Action OnGoldValueZero;

    public static int _vitality = MaxVitality;
    public static int Vitality
    {
        get => _vitality;
        set => _vitality = Mathf.Clamp(value, 0, MaxVitality);
    }

    // A player character is in the scene and active.
    public static bool IsValid() => Instance != null && Instance.isActiveAndEnabled;

    public string Alias => Obmelia.DataRepositoryManager.Instance?.GetPlayerData()?.Name ?? string.Empty;
}
