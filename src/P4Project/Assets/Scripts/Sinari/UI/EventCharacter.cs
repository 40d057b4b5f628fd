using Obmelia;
using UnityEngine;

namespace Sinari.UI
{
    // The figure of an event's heroine with her status icons
    public class EventCharacter : MonoBehaviour
    {
        public StatusIcon StatusIcon = new();
        public CharacterMetaData MetaData = new();
        public SpriteChangeLib SpriteChangeLib = new();
        public bool IsDisplayEnabled = true;
        public string Clothing;
        public int ClothingLayer;

        // A look (coordinate) the figure's sprite library holds is put on or taken off
        public bool IsCoordinateChanged(string key) => SpriteChangeLib.Worn.Contains(key);

        public void ChangeCoordinate(string key, bool on)
        {
            if (!SpriteChangeLib.IsExistCoordinateKey(key)) return;
            if (on) SpriteChangeLib.Worn.Add(key);
            else SpriteChangeLib.Worn.Remove(key);
        }

        // The figure changes into the clothes, drawn on the given layer
        public void ChangeClothing(string clothing, int layer)
        {
            Clothing = clothing;
            ClothingLayer = layer;
        }

        // The figure stands on the spot, mirrored when flipped; the sector stays when kept (the facing is the animation's)
        public void PositionReset(EventSpot spot, bool flip, bool keepSector, int facing)
        {
            transform.position = spot.transform.position;
            if (!keepSector) MetaData.Sector = spot.Location.Sector;
            var scale = transform.localScale;
            scale.x = Mathf.Abs(scale.x) * (flip ? -1 : 1);
            transform.localScale = scale;
        }

        // After a night story the heroine goes back to her work: her work icon shows
        public void TaskWorkUIDecision(CharacterID heroine)
        {
            StatusIcon.Clear(heroine, false);
            StatusIcon.Set(heroine, SinariEnums.IconType.Work);
        }
    }
}
