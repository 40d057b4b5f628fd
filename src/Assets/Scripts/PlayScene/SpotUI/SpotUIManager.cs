using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    public class SpotUIManager : OdinSingleton<SpotUIManager>
    {
        [SerializeField] public SpotUI _spotUI;

        public void Init()
        {
            _spotUI.Init();
        }

        public void SetCurrentSpotText(string spotName)
        {
        }

        public void SetSectorUIDatas(List<ButtonUIData> sectorUIDatas)
        {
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
