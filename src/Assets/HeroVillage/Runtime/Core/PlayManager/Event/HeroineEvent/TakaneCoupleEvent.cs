/*
 * A couple event pairing Takane with shio, built like the Mio variant. Init takes the condition
 * and name from the EventID. CanSet needs the event to be Before both for shio and in general.
 * Deactivate marks the couple event ended for shio, then runs the base deactivation. Play finishes
 * the base sequence before setting the animator to "stop". InputName puts the typed name in place
 * of "シオ" in the displayed text.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
	public class TakaneCoupleEvent : MonoBehaviourEventBase, IHeroineEvent
	{
		public override void Init(EventID eventID)
		{
		    Condition = eventID.Condition();
		    NameStringValue = eventID.NameStringValue();
			EventID = eventID;
		}

		public CharacterID CharacterID => CharacterID.Takane;
		public CharacterID HeroineID => CharacterID.shio;
		public string HalfBody => "tkn_half_body";
		public string CoupleHalfBody => "shio_half_body";

        /// <summary>
        /// The event can be set only while both status lookups for this EventID still return
        /// Before.
        /// </summary>
        public sealed override bool CanSet => WorldEventManager.IsHavingEvent(EventID, CharacterID.shio) == EventStatus.Before 
                            && WorldEventManager.IsHavingEvent(EventID) == EventStatus.Before;

        [SerializeField]
        public AudioClip _bgm;

        public sealed override bool Activate()
        {
            return base.Activate();
        }

        public sealed override bool Deactivate()
        {
            // This ends the event under shio's record first, and only then runs the shared base
            // teardown.
            WorldEventManager.SetCoupleEventEnd(EventID, CharacterID.shio);
            return base.Deactivate();
        }

        public sealed override async UniTask Play(bool isGallery)
        {
            await base.Play(isGallery);

            // The "stop" state is set only once the awaited base playback has finished.
            _animator.Play("stop");
        }

        public async UniTask TalkA()
		{
		    await MessageBox.LongWait("……ふう。シオはあまり、ビーチの掃除をしてなかったみたいね");
		}

        public void InputName(InputField inputField)
        {
            // Each "シオ" in the text component is replaced with the field's current text, which is
            // also kept in _playerName.
            _playerName = inputField.text;
            var text = inputField.textComponent.text;
            inputField.textComponent.text = text.Replace("シオ", _playerName);
        }
        
        public async UniTask NonoTalk()
        {
			await MessageBox.SkipableWait(
				"火山の噴火で出来た島ですが、作中には何ら影響を与えていません");
        }
    }
}
