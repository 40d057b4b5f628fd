using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Date;
using Evlevex.PlayScene;
using UnityEngine;
using System.Threading;

namespace Obmelia.PlayScene
{
    public partial class DateManager : OdinSingleton<DateManager>, IInitializable
    {
        [SerializeField]
        public Dictionary<DateID, MonoBehaviourDateBase> _monoBehaviourDates = new Dictionary<DateID, MonoBehaviourDateBase>();

        public Dictionary<DateID, IDate> _dates = new Dictionary<DateID, IDate>();

        public CancellationTokenSource _cancellationTokenSource = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _dates = new Dictionary<DateID, IDate>();
            
            // the dates of the play scene, by the DateID they are set under
            foreach (KeyValuePair<DateID, MonoBehaviourDateBase> date in _monoBehaviourDates)
            {
                date.Value.Init(date.Key);
                _dates.Add(date.Key, date.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyPlayData()
        {
            foreach(IDate date in _dates.Values)
                date.ApplyPlayData();
        }

        #region Outer

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DialogueData> DialogueDatas(DateID dateID) => _dates[dateID].DialogueDatas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AskDateMessage(DateID dateID) => _dates[dateID].AskDateMessage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanPlay(DateID dateID) => _dates[dateID].CanPlay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CannotPlayReason(DateID dateID) => _dates[dateID].CannotPlayReason;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateDate(CharacterID characterID) => ActivateDate(_dates[(DateID)characterID].ID);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateDate(DateID dateID) => _dates[dateID].Activate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeactivateDate(DateID dateID) => _dates[dateID].Deactivate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask PlayDate(DateID dateID)
        {
            if(OdinSingleton<NizeModel>.Instance != null && (OdinSingleton<NizeModel>.Instance.MessageID == "nizeTutorial_startDate" || (OdinSingleton<NizeModel>.Instance.InputID == "nizeTutorial_playDate_no" || OdinSingleton<NizeModel>.Instance.InputID == "nizeTutorial_playDate_maybe") && dateID == DateID.Arian))
                OdinSingleton<NizeModel>.Instance.EndNizeTutoSpritePose();

            IDate date = _dates[dateID];

            await date.InitStory();

            if (ContentManager.I != null) ContentManager.I.ResetContent(ContentID.PeepHouse);

            MainManager.I.InDate = true;

            await date.Play();

            await date.EndStory();

            MainManager.I.InDate = false;

            if (ContentManager.I != null) ContentManager.I.CurrentSelectedContent = ContentManager.I._contents[ContentID.PeepHouse];
            if (PlayerController.I != null) PlayerController.I.CursorModeMove();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask<bool> CompleteDate(DateID dateID)
        {
            IDate date = _dates[dateID];

            bool result = await date.Complete();
            _dates[dateID].ResetSubject();

            return result;
        }

        #endregion
    }

}
