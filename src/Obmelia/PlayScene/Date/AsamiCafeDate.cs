/*
 * Sets up the Asami cafe date as a data-only subclass of MonoBehaviourDateBase. It supplies the
 * character, the localized ask-popup text, an opening and a closing dialogue script, and a favor
 * gain of 15. Play hands the whole run to the base class. Phase1 and Phase2 each forward to one
 * inherited step, StartDiscussion and Spay. The static PhaseEnd writes Success into the shared
 * GameInstance. The only stored state is the inspector BGM clip, and both dialogue lists are
 * rebuilt on every read.
 */
using Cysharp.Threading.Tasks;
using Obmelia.UI;
using System.Collections.Generic;
using UnityEngine;
using static Obmelia.InstanceManager;
using static Obmelia.SoundManager;
using Cysharp.Text;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// DateCharacter fixes this date to CharacterID.Asami. NeedGold is not overridden here, unlike
    /// in the restaurant and gallery dates that set it to 50, so the base class value applies.
    /// </summary>
    public class AsamiCafeDate : MonoBehaviourDateBase
    {
        //========================================
        // Subclass
        //========================================
        //========================================
        // Public Fields(Inspector)
        //========================================
        [SerializeField] public AudioClip    _bgm;
        
        //========================================
        // Public Properties
        //========================================
        public override CharacterID DateCharacter => CharacterID.Asami;
        /// <summary>
        /// This is expression-bodied, so the localized text is looked up again on every read and
        /// never cached. It uses Asami key 03, while the restaurant date uses 02.
        /// </summary>
        public override string AskPopupMessage => GetText(LocalizationID.DATE_ASAMI_03);
        /// <summary>
        /// Each access returns a new list, so a caller that edits it cannot change what the next
        /// caller gets. The seven lines alternate player then Asami, starting and ending with the
        /// player. IsPlayerAnim is true only on Asami's lines. VoiceIndex counts lines per speaker,
        /// so the player's run 0 to 3 and Asami's 0 to 2.
        /// </summary>
        public override List<DialogueData> DialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_04,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.ASAMI_NAME,
                Body: LocalizationID.DATE_ASAMI_05,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_06,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.ASAMI_NAME,
                Body: LocalizationID.DATE_ASAMI_07,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_08,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.ASAMI_NAME,
                Body: LocalizationID.DATE_ASAMI_09,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_10,
                VoiceIndex: 3
            ),
        };

        /// <summary>
        /// This closing script is not an override, so only code holding the concrete type can read
        /// it. It has five lines in the same alternating order, with the player at VoiceIndex 0 to
        /// 2 and Asami at 0 and 1. It is also rebuilt on each read.
        /// </summary>
        public List<DialogueData> EndDialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_11,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.ASAMI_NAME,
                Body: LocalizationID.DATE_ASAMI_12,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_13,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.ASAMI_NAME,
                Body: LocalizationID.DATE_ASAMI_14,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_ASAMI_15,
                VoiceIndex: 2
            ),
        };

        /// <summary>
        /// The favor gain is 15, the same value all four dates use.
        /// </summary>
        public override int IncreaseFavor => 15;

        //========================================
        // Private Fields
        //========================================
        //========================================
        // Unity Event Method
        //========================================
        //========================================
        // Public Method
        //========================================
        public override async UniTask Play()
        {
            // This behaves exactly like the inherited Play. Any cafe-specific work before or after
            // the base run would go around this await.
            await base.Play();
        }

        /// <summary>
        /// Forwards to the inherited StartDiscussion. Nothing in this class calls Phase1, Phase2 or
        /// PhaseEnd, so the caller decides their order.
        /// </summary>
        public async UniTask Phase1() { await StartDiscussion(); }

        /// <summary>
        /// Forwards to the inherited Spay. This is the one step that sets the cafe date apart from
        /// the restaurant date, which calls BeforeHand here instead.
        /// </summary>
        public async UniTask Phase2() { await Spay();}

        /// <summary>
        /// Being static, it reads no instance state and needs no date object. It contains no await,
        /// so it runs to completion synchronously and returns an already finished task.
        /// </summary>
        public static async UniTask PhaseEnd()
        {
            // Writes Success to the shared GameInstance result with no condition. No code in these
            // date classes stores any other outcome.
            GameInstance.DateResult = GameInstance.DateType.Success; 
        }
    }
    //========================================
    // Public Type
    //========================================
    //========================================
    // Private Type
    //========================================
}
