using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.StateMachine
{
    // Conditions that the heroines' mission patterns check
    public enum ConditionType { CleanClam, CleanGalaxy, CleanSquid, FailKitchen }

    public static class ClamData { public static readonly HashSet<ConditionType> Condition = new(); }
    public static class GalaxyData { public static readonly HashSet<ConditionType> Condition = new(); }
    public static class KitchenData { public static readonly HashSet<ConditionType> Condition = new(); }
    public static class SquidData { public static readonly HashSet<ConditionType> Condition = new(); }

    // Mio's lost rabbit
    public static class RabbitData
    {
        public enum LifeState { Alive, Lost }
        public static LifeState State = LifeState.Alive;
    }

    // The object that keeps characters which stay through spot changes
    public class Persistent : MonoBehaviour
    {
        public static Persistent _instance;

        public static Persistent instance
        {
            get
            {
                if (_instance != null) return _instance;
                var go = new GameObject(nameof(Persistent));
                return _instance = go.AddComponent<Persistent>();
            }
        }
    }

    // The rabbit in the living room: it barks and waits for the player to bring it in
    public class Ytoon : MonoBehaviour
    {
        public bool BringInputEnabled = true;
        public int RabbitCatcher;
        public string LastBark;
        public event Action onTrigger;

        public void Bark(string line) => LastBark = line;

        public void Trigger()
        {
            var handler = onTrigger;
            onTrigger = null;
            handler?.Invoke();
        }
    }

    // The moon child of the galaxy mission; she hangs on the window during the mission
    public class YorPattern : MonoBehaviour
    {
        public bool IsHanging;
        public void HangOnWindow() => IsHanging = true;
        public void GetOffWindow() => IsHanging = false;
    }
}

namespace Obmelia.PlayScene.CharacterPattern
{
    public partial class AsamiPattern_Mission_Galaxy_Star
    {
        // Asami's part in the galaxy mission (2: the night watch with Yor)
        [SerializeField] public int GalaxyRole;
    }

    public partial class MioPattern_Home_LivingRoom
    {
        // Tells that the living room device has no fund yet
        public void ShowNoDeviceFund() => CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText("Notice.NoDeviceFund"));
    }

    // Sectors and set points of Takane's patterns
    public static class TakaneCharacterPatternSector
    {
        public const int Sleep = 0, TakanesRoom = 0, Shower = 0, Toiret = 0, Mopping = 3, Cooking = 2, Cold = 0, Find_Ring = 0, LivingRoom_FixTV = 5, SitWatchTV = 5;
    }

    public static class TakaneCharacterPatternSetPoint
    {
        public const int Sleep = 0, TakanesRoom = 1, Shower = 0, Toiret = 0, Mopping = 0, Cooking = 0, Cold = 1, Find_Ring = 0, LivingRoom_FixTV = 0, SitWatchTV = 1;
    }
}
