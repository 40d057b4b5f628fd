/*
 * A singleton that forwards calls to the house-work timer and count UI, the house-work result UI,
 * and the mini-game dim and result UIs held in its serialized fields. The result methods await the
 * result UI's own presentation. ShowMiniGameUI and HideMiniGameUI return as soon as their tween
 * starts.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene
{
    public class MiniGameUIManager : OdinSingleton<MiniGameUIManager>
    {
        [SerializeField] public HouseWorkUI _houseWorkUI;
        [SerializeField] public HouseWorkResultUI _houseWorkResultUI;

        [Space] [SerializeField] public MiniGameUI _minigameUI;
        [SerializeField] public MiniGameResultUI _minigameResultUI;

        public void Init()
        {
        }

        public async UniTask StartCountDown()
        {
        }

        // 시간 제한
        public void SetHouseWorkTimerValue(float value)
        {
            // The value is passed through as it is, with no clamping or conversion here.
            _houseWorkUI.SetTimerValue(value);
        }

        public void SetHouseWorkDoneCount(int count)
        {
            _houseWorkUI.SetDoneCount(count);
        }
        
        public void ShowHouseWorkUI()
        {
            _houseWorkUI.Show();
        }
        
        public void HideHouseWorkUI()
        {
            _houseWorkUI.Hide();
        }

        public async UniTask ShowHouseWorkEnd()
        {
            await _houseWorkResultUI.ShowResult();
        }

        public void ShowMiniGameUI()
        {
            // Each call builds a new sequence, so calling this twice starts two fades on the same
            // image.
            _minigameUI.SetFadeInAnimation().Play();
        }

        public void HideMiniGameUI()
        {
            _minigameUI.SetFadeOutAnimation().Play();
        }

        public async UniTask ShowMiniGameClearResult()
        {
            await _minigameResultUI.ShowResult();
        }
        
        public async UniTask ShowMiniGameFailResult()
        {
            await _minigameResultUI.ShowFailResult();
        }
    }
}
