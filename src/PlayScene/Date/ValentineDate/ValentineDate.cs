/*
 * Every IDate member forwards to the wrapped MonoBehaviourDateBase, so the date's story, checks
 * and result come from that object. Only ID is held here, which lets DateManager register the same
 * scene date under the ID it was asked for.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    // A Valentine date of DateManager: the IDate over the scene's MonoBehaviour date set under its ID
    public abstract class ValentineDate : IDate
    {
        /// <summary>
        /// Owned by the scene; this wrapper only reads and calls it.
        /// </summary>
        public readonly MonoBehaviourDateBase _date;

        /// <summary>
        /// The ID passed here, not the wrapped date's own, is what ID returns.
        /// </summary>
        protected ValentineDate(DateID id, MonoBehaviourDateBase date)
        {
            ID = id;
            _date = date;
        }

        public DateID ID { get; }
        public CharacterID DateCharacter => _date.DateCharacter;
        public string AskDateMessage => _date.AskDateMessage;
        public bool CanPlay => _date.CanPlay;
        public string CannotPlayReason => _date.CannotPlayReason;
        public List<DialogueData> DialogueDatas => _date.DialogueDatas;
        public bool Activate() => _date.Activate();
        public bool Deactivate() => _date.Deactivate();
        public void ApplyPlayData() => _date.ApplyPlayData();
        public void ResetSubject() => _date.ResetSubject();
        public UniTask InitStory() => _date.InitStory();
        public UniTask Play() => _date.Play();
        public UniTask EndStory() => _date.EndStory();
        public UniTask<bool> Complete() => _date.Complete();
    }
}
