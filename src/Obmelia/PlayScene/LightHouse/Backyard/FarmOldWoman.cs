/*
 * A clickable backyard character. A click on this exact object, while it is interactable, starts
 * the click animation, waits 0.2 seconds, records this spot's ID in BackyardHandler and loads the
 * backyard sector scene. Its dialogue lists return null, and its show, refresh and hover handlers
 * do nothing.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class FarmOldWoman : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public bool _interactable;
        #region SpotObject Interface
        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
        #endregion
        
        #region Dialogue
        public List<DialogueData> ExpandAskDialogueDatas => null;
        public List<DialogueData> ExpandDialogueDatas => null;
        public List<DialogueData> ExpandEndDialogueDatas => null;
        public List<DialogueData> TalkDialogueDatas => null;

        #endregion

        #region Spotable Interface
        public override void Show()
        { }
        #endregion
        
        #region ITimelyRefresh Interface
        public void RefreshTimely()
        { }
        #endregion
        
        #region IPointerHandler Interface
        public void OnPointerEnter(PointerEventData eventData)
        { }
        public void OnPointerExit(PointerEventData eventData)
        { }
        
        public async void OnPointerClick(PointerEventData eventData)
        {
            // Ignores clicks whose hovered object is a child or some other object.
            if (eventData.pointerEnter != gameObject)
                return;
            if (!_interactable)
                return;
            
            PlayClickAnimation();
            // PlayClickAnimation is async void and returns at once, so this delay is the only wait
            // before the scene change.
            await UniTask.Delay(System.TimeSpan.FromSeconds(0.2f));
            
            Debug.Log($"Clicked {name}");
            // The ID is stored before the scene load begins.
            BackyardHandler.Instance.InteractedID = ID;
            await Director.LoadScene("PlayScene.LightHouse.Sector.Backyard", 0, false);
        }
        #endregion

        #region 0_Private

        public async void PlayClickAnimation()
		{
		}

        #endregion
    }
}
