/*
 * Holds every playable content keyed by ContentID, tracks which one is in progress, and forwards
 * timed ticks, refreshes, localization and resets to the contents. Init fills the table; until it
 * runs, lookups by ID find nothing and PlayContent throws. Assigning through the CurrentContentID
 * setter also switches the player's cursor: move mode when no content is in progress, select mode
 * otherwise. ResetContent clears the in-progress ID while a loading popup is shown, and
 * EndPlayingContent spends one Level cost once a content finishes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Content;
using Obmelia.PlayScene.Content.Peep;
using Evlevex.PlayScene;
using UnityEngine;

#nullable enable

#pragma warning disable 0067

namespace Obmelia.PlayScene
{
    public class ContentManager : OdinSingleton<ContentManager>, IInitializable, ILocalizable, ITimelyProcess, ITimelyRefresh
    {
        /// <summary>
        /// Filled only by Init, which clears it first, so calling Init again does not hit
        /// duplicate-key errors from Add.
        /// </summary>
        [SerializeField]
        public Dictionary<ContentID, IContent> _contents = new();
        // [저장 O] 진행 중 콘텐츠 ID
        public ContentID _currentContentID = new();


        public ContentID CurrentContentID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _currentContentID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentContentID = value;

                // Runs on every assignment, even of an unchanged value; restoring a saved non-null
                // ID in ApplyPlayData, for example, puts the cursor in select mode.
                if(_currentContentID == ContentID.Null)
                    PlayerController.I.CursorModeMove();
                else
                    PlayerController.I.CursorModeSelect();
            }
        }


        public static ContentManager I => Instance;

        // The content picked to play next (e.g. by the seal gacha or a date)
        public IContent? CurrentSelectedContent { get; set; }

        /// <summary>
        /// Does nothing while no content has been selected.
        /// </summary>
        public void PlaySelectedContent() => CurrentSelectedContent?.PlayContent();

        /// <summary>
        /// Null when the current ID has no entry in _contents.
        /// </summary>
        public IContent? CurrentContent => _contents.TryGetValue(CurrentContentID, out IContent content) ? content : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _contents.Clear();

            // The peep house gets its own random stream, keyed by the Contents random type and the
            // text of its ID.
            var contentRandom = RandomManager.GetRandom(RandomManager.Type.Contents, $"{ContentID.PeepHouse}");

            _contents.Add(ContentID.PeepHouse, new PeepHouse(ContentID.PeepHouse, -18f, 0f, new RectTransformOffset(0f, 0f, 0f, 0f), new Vector2(3.75f, 6.35f), contentRandom));
            _contents.Add(ContentID.Cafe, new Cafe(ContentID.Cafe, 18f, 0f, new RectTransformOffset(0f, 0f, 0f, 0f), new Vector2(5.25f, 4.2f)));
            _contents.Add(ContentID.Arcade, new Arcade(ContentID.Arcade, 0f, 8.5f));
            _contents.Add(ContentID.Stage, new Stage(ContentID.Stage, -30f, 8.5f));
            // The seal gacha is not constructed here; it is the scene's SealGacha component, and
            // the search includes inactive objects.
            _contents.Add(ContentID.SealGacha, FindObjectOfType<SealGacha>(true));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSubject()
        {
            // Each call goes through ResetContent, so every iteration also clears the current ID
            // and shows and recovers the loading popup; while Nize is active every call returns
            // false and nothing is reset.
            foreach(IContent concreteContent in _contents.Values)
                ResetContent(concreteContent.ID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask ApplyLocalizeData()
        {
            // Awaited one at a time, in dictionary order, before the popups and the info panel are
            // localized.
            foreach(IContent content in _contents.Values)
                await content.ApplyLocalization();

            PlayScenePopUpManager.I.ApplyLocalization();

            PlayUI.I.InfoPanel.ApplyLocalization();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyPlayData()
        {
            // Assigned through the property so that the cursor mode matches the restored ID.
            CurrentContentID = new ContentID(PlayDataManager.I.CurrentContentID);
        }
        /// <summary>
        /// 콘텐츠를 초기화합니다.<br/>
        /// 주의: 안에서 니젤 초기화 데이터를 건드려지 않게 조심해야 함(더 보고 싶으면 Main으로 가주세요!)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ResetContent(ContentID contentID)
        {
            // Refuses to reset while Nize is active, leaving both the current ID and the content
            // untouched.
            if(OdinSingleton<NizeModel>.Instance.IsNizeActive)
                return false;

            MainManager.I.AddGlucose(PlayScenePopUpManager.I._smallPinkLoadingPopUpID, "콘텐츠 변경");

            CurrentContentID = ContentID.Null;

            // Not awaited: the recover keeps running while the content below is reset.
            MainManager.I.RecoverGlucoseAsync(PlayScenePopUpManager.I._smallPinkLoadingPopUpID, "콘텐츠 변경").Forget();

            // An ID with no entry still makes the method return true, after the current ID has
            // been cleared.
            if(_contents.TryGetValue(contentID, out IContent content))
                content.ResetContent();

            return true;
        }

        /// <summary>
        /// Uses the indexer, so an unregistered ID throws KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayContent(ContentID contentID) => _contents[contentID].PlayContent();

        /// <summary>
        /// The return value of UseCost is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndPlayingContent() => CostManager.Instance.UseCost(CostID.Level, 1);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TimelyProcess()
        {
            // Only the in-progress content is ticked; a tutorial lock, or no content in progress,
            // skips the tick entirely.
            if(TutorialManager.I.LockPlayScene)
                return;

            if(CurrentContentID == ContentID.Null)
                return;

            if(_contents.TryGetValue(CurrentContentID, out IContent content))
                content.TimelyProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshTimely()
        {
            // Same gating as TimelyProcess.
            if(TutorialManager.I.LockPlayScene)
                return;

            if(CurrentContentID == ContentID.Null)
                return;

            if(_contents.TryGetValue(CurrentContentID, out IContent content))
                content.RefreshTimely();
        }
    }

}
