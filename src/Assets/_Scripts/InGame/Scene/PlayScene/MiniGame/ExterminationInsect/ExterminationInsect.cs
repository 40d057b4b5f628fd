/*
 * Runs the insect mini-game. Ready shows every insect at a random position, records them in
 * AliveInsects, starts one looping tween sequence that shakes and wanders every alive insect, and
 * exits once all of them are killed. KillInsect hides one insect, removes it and plays the kill
 * sound and particle at the mouse. Refresh rebuilds the same state mid-game. EndMiniGameProcess
 * kills the sequence, clears the list and hides the particle, and hides the insects only while
 * this object is active. GetInsectSequence reads AliveInsects, so that list must be filled before
 * it is called.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Doozy.Runtime.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.ExterminationInsect
{
    public class ExterminationInsect : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public List<Insect> _insects;
        [SerializeField] public ParticleSystem _killInsectParticle;
        [Space]
        [SerializeField] public AudioClip _killInsectAudioClip;

        public readonly List<Insect> AliveInsects = new List<Insect>();

        public readonly Vector2 _shakePower = new Vector2(5, 5);
        public const float _rotatePower = 5f;

        public Sequence _insectSequence;
        
        #region Properties

        public override string Name => "ExterminationInsect";
        public override MiniGameType Type => MiniGameType.ExterminationInsect;
        public override string GuideText => "Kill the insects";
        
        #endregion
        
        #region Init
        
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _insects.ForEach(insect =>
            {
                insect.Init(this);
                insect.gameObject.SetActive(false);
            });
            _killInsectParticle.gameObject.SetActive(false);
        }

        #endregion
        
        #region Ready

        public override async UniTask Ready()
        {
            await base.Ready();

            _insects.ForEach(insect =>
            {
                insect.gameObject.SetActive(true);
                // The integer overload of Random.Range excludes its maximum, so x falls in
                // -400..399 and y in -100..349.
                insect.RectTransform.localPosition = new Vector3(Random.Range(-400, 400), Random.Range(-100, 350), 0f);

                // Guards against adding the same insect twice if Ready runs again without the list
                // being cleared.
                if (!AliveInsects.Contains(insect))
                    AliveInsects.Add(insect);
            });

            // Built after the loop, because the sequence only covers insects already in
            // AliveInsects.
            _insectSequence = GetInsectSequence();
            _insectSequence.Play();

            await UniTask.WaitUntil(() => AliveInsects.Count == 0);

            MiniGameHandler.ExitMiniGame();
        }

        #endregion

        #region End

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            _insectSequence.Kill();
            _insectSequence = null;

            AliveInsects.Clear();

            _killInsectParticle.gameObject.SetActive(false);
            
            // Insects are deactivated only while this controller's object is active.
            if (gameObject.activeSelf)
            {
                _insects.ForEach(insect =>
                {
                    insect.gameObject.SetActive(false);
                });
            }
        }

        #endregion
        
        #region Others

        public void KillInsect(Insect insect)
        {
            // Hidden before removal, so the insect stops receiving pointer events immediately.
            insect.gameObject.SetActive(false);
            AliveInsects.Remove(insect);

            Managers.Audio.PlaySfx(_killInsectAudioClip);

            LastPointerPosition = Input.mousePosition;
            _killInsectParticle.transform.position = LastPointerPosition;
            _killInsectParticle.gameObject.SetActive(true);
            _killInsectParticle.Stop();
            _killInsectParticle.Play();
        }
        
        #endregion
        
        #region Interface

        /// <summary>
        /// AliveInsects is cleared first, so adding without a Contains check cannot duplicate
        /// entries.
        /// </summary>
        public bool Refresh()
        {
            _insectSequence?.Kill();
            AliveInsects.Clear();

            _insects.ForEach(insect =>
            {
                insect.gameObject.SetActive(true);
                insect.RectTransform.localPosition = new Vector3(Random.Range(-400, 400), Random.Range(-100, 350), 0f);

                AliveInsects.Add(insect);
            });

            _insectSequence = GetInsectSequence();
            _insectSequence.Play();

            return true;
        }
        
        #endregion

        #region Sequence

        /// <summary>
        /// Joins three tweens per alive insect so they all run in parallel: a 0.3 s position shake,
        /// a 0.3 s z-rotation shake and a 5 s linear move. Each loop therefore lasts 5 s.
        /// </summary>
        public Sequence GetInsectSequence()
        {
            float duration = 5f;

            // Captures start positions before any tween runs. ConvertAll keeps list order, so
            // index i matches AliveInsects[i].
            List<Vector3> aliveInsectOriginalPositions = AliveInsects.ConvertAll(insect => new Vector3(insect.RectTransform.localPosition.x, insect.RectTransform.localPosition.y, 0f));
            
            Sequence sequence = DOTween.Sequence();

            for (int i = 0; i < AliveInsects.Count; i++)
            {
                Insect insect = AliveInsects[i];

                // Targets are picked once per build, so every loop replays the same path from the
                // captured start to the same target.
                float randX = Random.Range(-400, 400);
                float randY = Random.Range(-100, 350);

                sequence.Join(insect.RectTransform.DOShakePosition(0.3f, _shakePower));
                sequence.Join(insect.RectTransform.DOShakeRotation(0.3f, new Vector3(0, 0, _rotatePower)));
                sequence.Join(insect.RectTransform.DOLocalMove(new Vector3(randX, randY, 0), duration).From(aliveInsectOriginalPositions[i]).SetEase(Ease.Linear));
            }

            // A manual update type means the sequence advances only when DOTween's manual update
            // is called. SetLoops(-1) repeats it indefinitely.
            sequence.SetUpdate(UpdateType.Manual);
            sequence.SetLoops(-1);

            return sequence;
        }
        
        #endregion
    }
}
