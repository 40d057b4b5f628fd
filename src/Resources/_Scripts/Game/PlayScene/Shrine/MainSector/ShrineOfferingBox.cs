/*
 * Shows an offering box sprite chosen per time of day, swapping to the highlight version on hover
 * and back on exit. A click plays the shrine confirm sound.
 */
using Obmelia.Common;
using Obmelia.UI;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;


namespace Obmelia.PlayScene.Shrine.MainSector
{
    public partial class ShrineOfferingBox : SpotObject, IInitializable
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        public Sprite NormalSprite
        {
            get
            {
                var currentTime = TimeUtil.CurrentTimeID;
                
                // An exact time entry wins; otherwise it takes the last entry, in enumeration
                // order, whose key is at or before now. Entries must therefore be stored in
                // ascending time; if every key is later, Last throws InvalidOperationException.
                if (_normalSprites.Keys.Any(time => time == currentTime))
                {
                    return _normalSprites[currentTime];
                }
                else
                {
                    return _normalSprites.Last(keyValuePair => keyValuePair.Key <= currentTime).Value;
                }
            }
        }

        public Sprite HighlightSprite
        {
            get
            {
                var currentTime = TimeUtil.CurrentTimeID;
                
                // Same lookup rule as NormalSprite, over the highlight table.
                if (_highlightSprites.Keys.Any(time => time == currentTime))
                {
                    return _highlightSprites[currentTime];
                }
                else
                {
                    return _highlightSprites.Last(keyValuePair => keyValuePair.Key <= currentTime).Value;
                }
            }
        }

        public void Init()
        {
            // Sets the starting sprite; before Init the renderer keeps its scene sprite until the
            // first pointer exit.
            _spriteRenderer.sprite = NormalSprite;
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            TooltipHelper.Show(Data.SpotID.ToLocalization());
            _spriteRenderer.sprite = HighlightSprite;
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            TooltipHelper.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            UISound.Play(UISound.Type.ConfirmShrine);
        }
    }
}
