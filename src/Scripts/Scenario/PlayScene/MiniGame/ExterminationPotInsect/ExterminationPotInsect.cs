/*
 * Runs the pot-insect mini game. Init gives every PotInsect a back-reference and hides the game;
 * Ready shows it and waits for both the gimmick UI and the base mini-game process before ending.
 * While the game is active, Update moves all insects to new positions every 1.5 seconds and
 * advances each insect's state every frame. KillInsect plays the kill sound and effect at an
 * insect. Refresh either prunes AliveInsects or restarts every insect's timer.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using Obmelia.MasterData;
using Obmelia.Sound;

namespace Obmelia.PlayScene.MiniGame.ExterminationPotInsect
{
    public partial class ExterminationPotInsect : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public List<PotInsect> _insects = default;
        [SerializeField] public ParticleSystem _killInsectParticle = default;
        [Space]
        [SerializeField] public AudioClip _killInsectAudioClip = default;

        /// <summary>
        /// Replaced by a new empty list whenever Refresh restarts the insects.
        /// </summary>
        public List<PotInsect> AliveInsects = new List<PotInsect>();
        /// <summary>
        /// Seconds since the insects last changed position; reset to 0 at each relocation.
        /// </summary>
        public float _showTime = 0f;
        public override string Name => "害虫駆除";
        public override MiniGameType Type => MiniGameType.ExterminationPotInsect;
        public override string GuideText => "害虫に触れてみよう!";
        public override bool CanSet => false;

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            
            foreach (var insect in _insects)
            {
                insect.Init(this);
            }
            
            SetActive(false);
        }

        public override async UniTask Ready()
        {
            SetActive(true);
            
            var gimmickUIController = SingletonBase.FindUIController<GimmickUIController>();
            UniTask showUITask = gimmickUIController.ShowAsync(this);
            UniTask doMiniGameTask = base.MiniGameProcess(); 
            // Both tasks run concurrently, so EndMiniGameProcess runs only after the UI and the
            // base process have both completed.
            await UniTask.WhenAll(showUITask, doMiniGameTask);
            
            EndMiniGameProcess();
        }

        public void Update()
        {
            _showTime += Time.deltaTime;
            if (_showTime > 1.5f)
            {
                // The time past 1.5 is dropped rather than carried over, so at 60 fps (delta about
                // 0.0167) relocation happens about every 91 frames.
                _showTime = 0;
                foreach (var insect in _insects)
                {
                    insect.ChangeToAnotherPosition();
                }
            }
            foreach (var insect in _insects)
            {
                insect.UpdateInsectState();
            }
        }

        public void KillInsect(PotInsect potInsect)
        {
            SoundLibrary.Instance.PostEvent(_killInsectAudioClip);
            // One shared particle system is moved to the insect and replayed, so a second kill
            // relocates the same effect.
            _killInsectParticle.transform.position = potInsect.transform.position;
            _killInsectParticle.Play();
        }

        public bool Refresh()
        {
            // With three or more entries, only insects whose DieTimer has reached 1 are dropped
            // and false is returned; for example, four entries with one at DieTimer 1.2 leave
            // three. Otherwise every insect restarts its timer, the list is emptied and true is
            // returned.
            if (AliveInsects.Count >= 3)
            {
                AliveInsects.RemoveAll(insect => insect.DieTimer >= 1f);
                return false;
            }
            
            foreach (var insect in _insects)
            {
                insect.RestartTimer();
            }
            AliveInsects = new List<PotInsect>();
            
            return true;
        }
    }
    
}
