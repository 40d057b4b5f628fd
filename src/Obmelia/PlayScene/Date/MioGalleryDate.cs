/*
 * Sets up the Mio gallery date as a subclass of MonoBehaviourDateBase that provides values and
 * picks inherited steps. It declares the character, the localized prompt, opening and ending
 * dialogue lists, a gold cost of 50 and a favor gain of 15. Play calls the base implementation and
 * nothing more. Phase1 awaits StartDiscussion and Phase2 awaits BuyBoard. The static PhaseEnd sets
 * the global date result to Success. No instance state exists besides the serialized BGM clip, and
 * each read of a list property creates a new list.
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
    /// This has the same layout as the bookstore date for CharacterID.Mio. It differs in using
    /// dialogue keys 17 to 29, charging gold, and running BuyBoard as its second step.
    /// </summary>
    public class MioGalleryDate : MonoBehaviourDateBase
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
        /// Looks up Mio key 17 through GetText each time the property is read; no copy is kept.
        /// </summary>
        public override string AskPopupMessage => GetText(LocalizationID.DATE_MIO_17);
        /// <summary>
        /// Builds a fresh seven-line list per call. Lines alternate player then Mio, and the player
        /// has four lines to Mio's three. IsPlayerAnim is true only for Mio. VoiceIndex restarts
        /// per speaker, giving the player 0, 1, 2, 3 and Mio 0, 1, 2.
        /// </summary>
        public override List<DialogueData> DialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_18,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_19,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_20,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_21,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_22,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_23,
                VoiceIndex: 2
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_24,
                VoiceIndex: 3
            ),
        };

        /// <summary>
        /// Declared without override, so it is visible only through the concrete type. It has five
        /// lines, keys 25 to 29, in the same alternating pattern and also rebuilt on each read.
        /// </summary>
        public List<DialogueData> EndDialogueDatas
        => new()
        {
            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_25,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_26,
                VoiceIndex: 0
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_27,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: true,
                Name: LocalizationID.MIO_NAME,
                Body: LocalizationID.DATE_MIO_28,
                VoiceIndex: 1
            ),

            DialogueData.Create
            (
                IsPlayerAnim: false,
                Name: LocalizationID.PLAYER_NAME,
                Body: LocalizationID.DATE_MIO_29,
                VoiceIndex: 2
            ),
        };

        /// <summary>
        /// Overrides the base gold cost with 50, matching the Asami restaurant date. The bookstore
        /// date keeps the base value.
        /// </summary>
        public override int NeedGold => 50;
        /// <summary>
        /// The favor gain is 15, unchanged from the other dates.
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
            // Adds nothing to the inherited routine; the outcome is whatever base.Play does.
            await base.Play();
        }

        /// <summary>
        /// Forwards to the inherited StartDiscussion, the opening step common to all four dates.
        /// Nothing in this class calls the phases itself.
        /// </summary>
        public async UniTask Phase1() { await StartDiscussion(); }

        /// <summary>
        /// Forwards to the inherited BuyBoard. Only the gallery date uses it, whereas the bookstore
        /// date calls BuyBook here.
        /// </summary>
        public async UniTask Phase2() { await BuyBoard();}

        /// <summary>
        /// Static and without any await, so it completes synchronously and needs no reference to a
        /// gallery date object.
        /// </summary>
        public static async UniTask PhaseEnd()
        {
            // Stores Success in the shared GameInstance every time. None of these date classes
            // writes any other result value.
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
