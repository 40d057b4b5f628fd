/*
 * Boss object that shows a tooltip while the pointer hovers over it. A click hides the tooltip and
 * would start dialogue, but TalkDialogueDatas returns null here, so a click only hides the
 * tooltip.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.BossRoom.HotelBoss
{
    public partial class HotelBoss : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public List<DialogueData> TalkDialogueDatas => null;

        public void OnPointerEnter(PointerEventData eventData)
        {
            MainAreaManager.ToolTip.Show($"test", Input.mousePosition);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            MainAreaManager.ToolTip.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            // Reuses the exit handler so the tooltip closes before any dialogue.
            OnPointerExit(eventData);

            if (TalkDialogueDatas != null)
            {
                // The dialogue is started without being awaited.
                MainAreaManager.Dialog.PlayDialogue(TalkDialogueDatas).Forget();
            }
        }

        public void RefreshTimely()
        {
        }
    }
}
