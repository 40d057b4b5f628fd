/*
 * Fills the spot panel's name label and sector buttons from ButtonUIData, and passes open and
 * close through to the spot panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    public partial class SpotUIManager : OdinSingleton<SpotUIManager>
    {
        [SerializeField] public SpotUI _spotUI;

        public void Init()
        {
            _spotUI.Init();
        }

        public void SetCurrentSpotText(string spotName)
        {
            _spotNameText.text = spotName;
        }

        public void SetSectorUIDatas(List<ButtonUIData> sectorUIDatas)
        {
            for (int i = 0; i < _sectorButtons.Count; i++)
            {
                // Extra buttons are hidden; for example, 5 buttons with 3 datas show buttons 0 to
                // 2 and hide 3 and 4.
                _sectorButtons[i].gameObject.SetActive(i < sectorUIDatas.Count);
                if (i >= sectorUIDatas.Count) continue;
                _sectorButtons[i].Init(sectorUIDatas[i]);
                // Copied to a local so each listener keeps its own delegate rather than the shared
                // loop index.
                var onSelect = sectorUIDatas[i].OnSelect;
                // Clearing first keeps repeated calls from stacking handlers.
                _sectorButtons[i]._button.onClick.RemoveAllListeners();
                _sectorButtons[i]._button.onClick.AddListener(() => onSelect?.Invoke());
            }
        }

        public void ShowSpotUI()
        {
            _spotUI.Open();
        }
        
        public void HideSpotUI()
        {
            _spotUI.Close();
        }
    }
}
