/*
 * Contents placed at spots of the town, plus two small UI holders that follow the current content.
 * Each PlacedContent keeps its ID, position, margins and size. PlayContent clears its end flag and
 * writes its ID to ContentManager.Instance.CurrentContentID, and
 * ContentInfoPanel.ApplyLocalization later reads that ID to fill its title. ResetContent marks the
 * content ended. PeepHouse adds a random generator, while Arcade and Stage leave margins and size
 * at their defaults.
 */
using Evlevex.PlayScene;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Peep
{
    // Margins of a content's window inside its rect
    public struct RectTransformOffset
    {
        public float Left, Right, Top, Bottom;

        public RectTransformOffset(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
    }

    // A content at a place (X, Y) of the town; playing it makes it ContentManager's current content
    public abstract class PlacedContent : IContent
    {
        public ContentID ID { get; }
        public bool IsEnd { get; set; }

        public readonly Vector2 Position;
        public readonly RectTransformOffset Offset;
        public readonly Vector2 Size;

        /// <summary>
        /// Offset and size default to zeroed values, which Arcade and Stage rely on by passing only
        /// the position.
        /// </summary>
        protected PlacedContent(ContentID id, float x, float y, RectTransformOffset offset = default, Vector2 size = default)
        {
            ID = id;
            Position = new Vector2(x, y);
            Offset = offset;
            Size = size;
        }

        public void PlayContent()
        {
            IsEnd = false;
            ContentManager.Instance.CurrentContentID = ID;
        }

        /// <summary>
        /// Always reports success; it only marks the content ended and leaves ContentManager's
        /// current ID as it is.
        /// </summary>
        public bool ResetContent()
        {
            IsEnd = true;
            return true;
        }
    }

    public class PeepHouse : PlacedContent
    {
        public readonly RandomManager.Generator Random;

        public PeepHouse(ContentID id, float x, float y, RectTransformOffset offset, Vector2 size, RandomManager.Generator random) : base(id, x, y, offset, size)
            => Random = random;
    }

    public class Cafe : PlacedContent
    {
        public Cafe(ContentID id, float x, float y, RectTransformOffset offset, Vector2 size) : base(id, x, y, offset, size) { }
    }

    public class Arcade : PlacedContent
    {
        public Arcade(ContentID id, float x, float y) : base(id, x, y) { }
    }

    public class Stage : PlacedContent
    {
        public Stage(ContentID id, float x, float y) : base(id, x, y) { }
    }

    // Pop-ups of the play scene shown while contents change
    public class PlayScenePopUpManager
    {
        public static PlayScenePopUpManager I { get; } = new();

        public int _smallPinkLoadingPopUpID = 1;

        // Its pop-ups take their texts when they are shown
        public void ApplyLocalization() { }
    }

    // The play scene's HUD; InfoPanel names the current content
    public class PlayUI
    {
        public static PlayUI I { get; } = new();

        public readonly ContentInfoPanel InfoPanel = new();

        public class ContentInfoPanel
        {
            public string Title;

            public void ApplyLocalization()
            {
                var manager = ContentManager.Instance;
                // The title is empty when there is no manager or no current content
                // (ContentID.Null); otherwise the ID's enum name serves as the localization key.
                Title = manager == null || manager.CurrentContentID == ContentID.Null ? string.Empty : LocalizeManager.LocalizeText(manager.CurrentContentID.ToString());
            }
        }
    }
}
