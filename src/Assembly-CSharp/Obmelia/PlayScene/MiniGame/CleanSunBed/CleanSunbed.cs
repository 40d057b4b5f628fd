/*
 * Runs a mini game in which a towel is dragged over dust stains on a bed until every stain's HP
 * reaches zero. Refresh links the towel and each dust back to this object and hooks each dust's
 * completion event to CheckClear and RemoveMopTarget. While a towel is being dragged, dust under
 * the pointer is kept in MoppingDusts, and MiniGameLogic adds up how far the towel travels to pace
 * the mop sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public partial class CleanSunbed : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public Dictionary<int, SunbedDust> _sunbedDusts;

        [SerializeField]
        public Dictionary<DustImageID, Sprite> _dustSprites;

        [Space]
        [SerializeField]
        public SunbedTowel _sunbedTowel;

        [SerializeField]
        public float _towelMoveDistanceThreshold;
        
        [Space]
        [SerializeField]
        public AudioClip _mopAudioClip;

        public Vector3 _originalTowelPosition;
        public SunbedTowel _draggingSunbedTowel;
        /// <summary>
        /// Dust under the dragged towel; AddMopTarget never lets an entry appear twice.
        /// </summary>
        public readonly List<SunbedDust> MoppingDusts = new List<SunbedDust>();
        public Vector3 _prevTowelPosition;
        public float _towelMoveDistance;
        
        public override string Name => "침대";
        public override MiniGameType Type => MiniGameType.Bed;
        public override string GuideText => "수건으로 침대를 닦아보자!";
        
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }

        public Sprite GetDustSprite(DustImageID dustImageID)
        {
            // An ID with no sprite returns null, leaving the dust image without a sprite.
            return _dustSprites.TryGetValue(dustImageID, out var sprite) ? sprite : null;
        }
        
        public override async UniTask Ready()
        {
            await base.Ready();            
        }
        
        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
        }

        public void MiniGameLogic()
        {
            // With a threshold of 100 and moves of 40, 40 and 30, the total reaches 110, the sound
            // plays once and the total restarts at 0, dropping the extra 10.
            _towelMoveDistance += Vector3.Distance(_prevTowelPosition, _sunbedTowel.transform.position);
            
            if (_towelMoveDistance >= _towelMoveDistanceThreshold)
            {
                _towelMoveDistance = 0f;
                
                _miniGameComponent.PlayAudioTouch(_mopAudioClip);
            }

            // Saved after the check so the next call measures only new movement.
            _prevTowelPosition = _sunbedTowel.transform.position;
        }
        
        public void ResetDraggingTowel()
        {
            _draggingSunbedTowel = null;
        }

        public void StartDrag(SunbedTowel sunbedTowel)
        {
            _draggingSunbedTowel = sunbedTowel;
        }

        public void AddMopTarget(SunbedDust sunbedDust)
        {
            if (!MoppingDusts.Contains(sunbedDust))
            {
                MoppingDusts.Add(sunbedDust);
            }
        }

        public void RemoveMopTarget(SunbedDust sunbedDust)
        {
            if (MoppingDusts.Contains(sunbedDust))
            {
                MoppingDusts.Remove(sunbedDust);
            }
        }

        public void CheckClear()
        {
            // All is true for an empty collection, so a bed with no dust clears on the first
            // check.
            if (_sunbedDusts.Values.All(sunbedDust => sunbedDust.HP <= 0))
            {
                _miniGameComponent.ClearMiniGame();
            }
        }
        
        public bool Refresh()
        {
            _sunbedTowel.Init(this);

            foreach (var sunbedDust in _sunbedDusts.Values)
            {
                sunbedDust.Init(this);
                
                // Clearing first keeps repeated Refresh calls from stacking handlers that would
                // run CheckClear several times per clean.
                sunbedDust.OnCleanComplete.RemoveAllListeners();
                sunbedDust.OnCleanComplete.AddListener(() =>
                {
                    CheckClear();
                    
                    RemoveMopTarget(sunbedDust);
                });
            }
            
            return true;
        }
    }    
}
