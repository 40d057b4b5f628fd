/*
 * Sets up the Mio bookstore date as a MonoBehaviourDateBase subclass that only supplies data and
 * step choices. It gives the character, a localized ask prompt, a seven-line opening script, a
 * five-line ending script and a favor gain of 15. Play runs the base behavior unchanged. Phase1
 * forwards to StartDiscussion and Phase2 to BuyBook, both inherited. The static PhaseEnd marks the
 * shared date result as Success. Both list properties allocate a new list each time they are read,
 * and the only instance field is the inspector BGM clip.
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
    /// DateCharacter binds this date to CharacterID.Mio. NeedGold is not overridden, so the base
    /// value stands, while the gallery date for the same character sets 50.
    /// </summary>
    public class MioBookStoreDate : MonoBehaviourDateBase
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
        public override CharacterID DateCharacter => CharacterID.Mio;
        /// <summary>
        /// The prompt text comes from Mio key 02 and is fetched anew on each property read.
        /// </summary>
        public override string AskPopupMessage => GetText(LocalizationID.DATE_MIO_02);
        /// <summary>
        /// A new list is built on every access, so callers may modify it freely. The entries
        /// alternate player and Mio, opening and closing with the player. Only Mio's entries set
        /// IsPlayerAnim. VoiceIndex is numbered separately for each speaker: 0 through 3 for the
        /// player and 0 through 2 for Mio.
        /// </summary>
        public override List<DialogueData> DialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_03,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_04,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_05,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_06,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_07,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_08,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_09,
                VoiceIndex: 3
            ),
        };

        /// <summary>
        /// Not part of the base contract, so only code typed as MioBookStoreDate can read it. It
        /// holds five alternating lines, keys 10 to 14, with player voices 0 to 2 and Mio voices 0
        /// to 1.
        /// </summary>
        public List<DialogueData> EndDialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_10,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_11,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_12,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_13,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_14,
                VoiceIndex: 2
            ),
        };

        /// <summary>
        /// Adds 15 favor, the same amount as every other date here.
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
            // Defers wholly to the base class. Extra bookstore steps would be placed around this
            // call.
            await base.Play();
        }

        /// <summary>
        /// Forwards to the inherited StartDiscussion. The phases are not chained inside this class;
        /// the caller runs them in sequence.
        /// </summary>
        public async UniTask Phase1() { await StartDiscussion(); }

        /// <summary>
        /// Forwards to the inherited BuyBook. This is the step that distinguishes the bookstore
        /// date from the gallery date, which calls BuyBoard.
        /// </summary>
        public async UniTask Phase2() { await BuyBook();}

        /// <summary>
        /// A static method with no await, so it finishes before returning and touches no instance
        /// data.
        /// </summary>
        public static async UniTask PhaseEnd()
        {
            // Unconditionally sets the shared date result to Success; no shown code path stores
            // another DateType.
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
