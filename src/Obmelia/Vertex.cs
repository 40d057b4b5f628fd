using System;
using Cysharp.Threading.Tasks;
using GPM.Perspective.View.Category;
using GPM.Scroll3D.Scroll;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia
{
    // The treasure events' short names for the scene: which scene plays, the heroines, the category views and the ground scroll
    public static partial class Vertex
    {
        public static class SceneManager
        {
            /// <summary>
            /// False while a GallerySceneHandler exists, even when PlayManager is up.
            /// </summary>
            public static bool IsPlayScene => PlayManager.Instance != null && GallerySceneHandler.Instance == null;
        }

        public static partial class CharacterService
        {
            public partial class Service
            {
                // the heroines' standing favour bubbles go back to plain
                public UniTask RemoveAllLikeabilityResidentMessage()
                {
                    // Skips missing characters and bodies. The task completes at once because
                    // nothing is awaited.
                    var manager = CharacterManager.Instance;
                    if (manager != null && manager._characters != null)
                        foreach (var character in manager._characters.Values)
                            if (character != null && character.CharacterBody != null) character.CharacterBody.SetBubble(CharacterBubbleType.Default);
                    return UniTask.CompletedTask;
                }
            }

            public static readonly Service Current = new();
        }

        public static class Characters
        {
            // a heroine's costume variant (MS_X) is the heroine X
            public static CharacterID CharacterIDFromCharacterID(CharacterID characterID) =>
                characterID.ToString().StartsWith("MS_") && Enum.TryParse<CharacterID>(characterID.ToString().Substring(3), out var id) ? id : characterID;
        }

        public static class CategoryController
        {
            public static readonly CategoryScroll CurrentCategoryScroll = new();
        }

        public static class Scroll
        {
            // where the playground stands when set up
            public static readonly Vector3 SetUp = Vector3.zero;
        }

        public static class View
        {
            public static class Category
            {
                // the category screen's root; its place-rank task is the one the gallery locks
                public class UICategoryRoot : MonoBehaviour
                {
                    public static UICategoryRoot Instance;
                    [SerializeField] public UICategoryTask _taskPlaceRank;
                    /// <summary>
                    /// Instance is the root that awoke most recently; nothing here clears it.
                    /// </summary>
                    void Awake() => Instance = this;
                }
            }

            public static class Perspective
            {
                // the ground scrolling under the scene, moved along its path; the heroines on it hide while it runs
                public class GroundScrollQueue
                {
                    public class Mover
                    {
                        public float DistanceTravelled { get; private set; }
                        public void SetDistanceTravelled(float distance) => DistanceTravelled = distance;
                    }

                    /// <summary>
                    /// One shared queue whose state lasts for the whole run.
                    /// </summary>
                    public static readonly GroundScrollQueue Instance = new();
                    public readonly Mover PathMove = new();
                    public bool CharactersShown { get; private set; } = true;

                    public void DisableAllCharacter() => CharactersShown = false;

                    /// <summary>
                    /// Showing the heroines again also rewinds the path to its start, at distance
                    /// 0.
                    /// </summary>
                    public void ResetCharacter()
                    {
                        CharactersShown = true;
                        PathMove.SetDistanceTravelled(0f);
                    }
                }
            }
        }
    }
}
