/*
 * Owns one date object per DateID and runs date playthroughs. Init pairs each date with its scene
 * MonoBehaviour from _monoBehaviourDates, keyed by the DateID that its CharacterID casts to. The
 * public methods forward to the date found by ID and throw for unregistered IDs. PlayDate runs a
 * whole date in order: optional tutorial pose cleanup, story setup, peep house reset, play and
 * story end, then it restores the peep house as the selected content with a move cursor.
 * CompleteDate finishes a date and then calls that date's ResetSubject.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Date;
using Obmelia.PlayScene.Story;
using Evlevex.PlayScene;
using UnityEngine;
using System.Threading;

namespace Obmelia.PlayScene
{
    public partial class DateManager : OdinSingleton<DateManager>, IInitializable
    {
        /// <summary>
        /// Filled in the inspector; Init indexes it for every date, so a missing entry makes Init
        /// throw KeyNotFoundException.
        /// </summary>
        [SerializeField]
        public Dictionary<DateID, MonoBehaviourDateBase> _monoBehaviourDates = new Dictionary<DateID, MonoBehaviourDateBase>();

        public Dictionary<DateID, IDate> _dates = new Dictionary<DateID, IDate>();

        public CancellationTokenSource _cancellationTokenSource = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Replaced rather than cleared, so a repeated Init starts from an empty table.
            _dates = new Dictionary<DateID, IDate>();
            
            DateID arianDateID = (DateID)CharacterID.Arian;

            // Every pair below follows the same pattern: cast the character ID to a DateID, then
            // build that character's date with its scene object.
            _dates.Add(arianDateID, new ValentineDate_Arian(arianDateID, _monoBehaviourDates[arianDateID]));

            DateID arisDateID = (DateID)CharacterID.Aris;

            _dates.Add(arisDateID, new ValentineDate_Aris(arisDateID, _monoBehaviourDates[arisDateID]));

            DateID aseraDateID = (DateID)CharacterID.Asera;

            _dates.Add(aseraDateID, new ValentineDate_Asera(aseraDateID, _monoBehaviourDates[aseraDateID]));

            DateID elphaDateID = (DateID)CharacterID.Elpha;

            _dates.Add(elphaDateID, new ValentineDate_Elpha(elphaDateID, _monoBehaviourDates[elphaDateID]));

            DateID kurenaiDateID = (DateID)CharacterID.Kurenai;

            _dates.Add(kurenaiDateID, new ValentineDate_Kurenai(kurenaiDateID, _monoBehaviourDates[kurenaiDateID]));

            DateID peachDateID = (DateID)CharacterID.Peach;

            _dates.Add(peachDateID, new ValentineDate_Peach(peachDateID, _monoBehaviourDates[peachDateID]));

            DateID relliaDateID = (DateID)CharacterID.Rellia;

            _dates.Add(relliaDateID, new ValentineDate_Rellia(relliaDateID, _monoBehaviourDates[relliaDateID]));

            DateID rizzaDateID = (DateID)CharacterID.Rizza;

            _dates.Add(rizzaDateID, new ValentineDate_Rizza(rizzaDateID, _monoBehaviourDates[rizzaDateID]));

            DateID shyliDateID = (DateID)CharacterID.Shyli;

            _dates.Add(shyliDateID, new ValentineDate_Shyli(shyliDateID, _monoBehaviourDates[shyliDateID]));
            
            DateID sistinaDateID = (DateID)CharacterID.Sistina;

            _dates.Add(sistinaDateID, new ValentineDate_Sistina(sistinaDateID, _monoBehaviourDates[sistinaDateID]));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyPlayData()
        {
            // Each date restores its own saved state.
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

        /// <summary>
        /// Casts the character ID, looks up the date and activates it through the ID the date
        /// stores.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateDate(CharacterID characterID) => ActivateDate(_dates[(DateID)characterID].ID);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateDate(DateID dateID) => _dates[dateID].Activate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeactivateDate(DateID dateID) => _dates[dateID].Deactivate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask PlayDate(DateID dateID)
        {
            // && binds tighter than ||, so the pose ends for the start-date tutorial message with
            // any date, or for the two tutorial play-date inputs only when the date is
            // DateID.Arian.
            if(OdinSingleton<NizeModel>.I.MessageID == "nizeTutorial_startDate" || (OdinSingleton<NizeModel>.I.InputID == "nizeTutorial_playDate_no" || OdinSingleton<NizeModel>.I.InputID == "nizeTutorial_playDate_maybe") && dateID == DateID.Arian)
                OdinSingleton<NizeModel>.I.EndNizeTutoSpritePose();

            IDate date = _dates[dateID];

            // Story setup is awaited first, so the peep house is reset and InDate is set only once
            // the story is ready.
            await date.InitStory();

            // Returns false while Nize is active, and the peep house is then left as it is;
            // PlayDate continues either way.
            ContentManager.I.ResetContent(ContentID.PeepHouse);

            // InDate stays true through both Play and EndStory and is cleared only after both
            // finish.
            MainManager.I.InDate = true;

            await date.Play();

            await date.EndStory();

            MainManager.I.InDate = false;

            // The peep house becomes the selected content again but is not played here.
            ContentManager.I.CurrentSelectedContent = ContentManager.I._contents[ContentID.PeepHouse];
            PlayerController.I.CursorModeMove();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask<bool> CompleteDate(DateID dateID)
        {
            IDate date = _dates[dateID];

            // ResetSubject runs after Complete finishes, whatever result it returns.
            bool result = await date.Complete();
            _dates[dateID].ResetSubject();

            return result;
        }

        #endregion
    }

}
