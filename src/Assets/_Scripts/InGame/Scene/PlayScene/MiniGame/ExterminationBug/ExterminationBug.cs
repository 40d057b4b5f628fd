/*
 * Runs the bug mini-game. Init links every bug to this controller and hides it. Ready clears state
 * and then blocks until PreparePathDatas holds at least as many entries as _bugs. It then gives
 * path i to bug i, activates each bug and tracks it in AliveBugs, and exits once KillBug has
 * emptied that list. Update moves the kill particle to the pointer while it is over any collide
 * image. EndMiniGameProcess and Refresh clear both lists and hide every bug.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Doozy.Runtime.Signals;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.ExterminationBug
{
    #region Structure

    /// <summary>
    /// A pair of UI anchors describing one movement path.
    /// </summary>
    public struct BugMovePathData
    {
        public RectTransform From;
        public RectTransform To;

        public BugMovePathData(RectTransform from, RectTransform to)
        {
            From = from;
            To = to;
        }
    }

    #endregion

    public partial class ExterminationBug : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public List<Bug> _bugs;
        [SerializeField] public List<BugMovePathData> _paths;
        [SerializeField] public ParticleSystem _killParticle;
        [SerializeField] public Image[] _collideImages;
        [Space]
        [SerializeField] public AudioClip _killAudioClip;

        public readonly List<Bug> AliveBugs = new List<Bug>();
        public readonly List<BugMovePathData> PreparePathDatas = new List<BugMovePathData>();

        #region Properties

        public override string Name => "ExterminationBug";

        public override MiniGameType Type => MiniGameType.ExterminationBug;

        public override string GuideText => "Kill the bugs";

        /// <summary>
        /// With three bugs this stays true until the third path is added.
        /// </summary>
        public override bool CanSet => PreparePathDatas.Count < _bugs.Count;

        #endregion

        #region Init

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _bugs.ForEach(bug =>
            {
                bug.Init(this);
                bug.gameObject.SetActive(false);
            });
            _killParticle.gameObject.SetActive(false);
        }

        #endregion

        #region Ready

        public override async UniTask Ready()
        {
            await base.Ready();

            PreparePathDatas.Clear();
            AliveBugs.Clear();
            _killParticle.gameObject.SetActive(false);

            _bugs.ForEach(bug =>
            {
                bug.gameObject.SetActive(false);
            });

            // Ready does not add path data itself. It resumes only when CanSet turns false.
            await UniTask.WaitUntil(() => !CanSet);

            // The index pairs each path with the bug at the same position in _bugs.
            PreparePathDatas.ForEach((pathData, index) =>
            {
                Bug bug = _bugs[index];
                bug.Init(pathData);
                bug.gameObject.SetActive(true);

                AliveBugs.Add(bug);
            });

            // Completes when every activated bug has gone through KillBug.
            await UniTask.WaitUntil(() => AliveBugs.Count == 0);

            MiniGameHandler.ExitMiniGame();
        }

        #endregion

        #region Update

        /// <summary>
        /// Runs every frame. For each collide image under the mouse, it records the position and
        /// places and activates the kill particle there.
        /// </summary>
        public void Update()
        {
            _collideImages.ForEach(collideImage =>
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(collideImage.rectTransform, Input.mousePosition))
                {
                    LastPointerPosition = Input.mousePosition;
                    _killParticle.transform.position = LastPointerPosition;
                    _killParticle.gameObject.SetActive(true);
                }
            });
        }

        #endregion

        #region End

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            PreparePathDatas.Clear();
            AliveBugs.Clear();

            _bugs.ForEach(bug =>
            {
                bug.gameObject.SetActive(false);
            });
        }

        #endregion

        #region Others

        public void KillBug(Bug bug)
        {
            // Removing a bug that is already gone returns false and changes nothing.
            AliveBugs.Remove(bug);

            Managers.Audio.PlaySfx(_killAudioClip);

            LastPointerPosition = Input.mousePosition;
            _killParticle.transform.position = LastPointerPosition;
            _killParticle.gameObject.SetActive(true);
            // Stopping before Play restarts the effect from the beginning on rapid kills.
            _killParticle.Stop();
            _killParticle.Play();

            // Deactivates the bug, which makes its OnDisable kill its tweens.
            bug.Init(false);
        }

        #endregion
        
        #region Interface

        /// <summary>
        /// Always returns true. Only the lists and bug visibility are reset.
        /// </summary>
        public bool Refresh()
        {
            AliveBugs.Clear();
            PreparePathDatas.Clear();

            _bugs.ForEach(bug => bug.gameObject.SetActive(false));

            return true;
        }

        #endregion
    }
}
