/*
 * Runs the beach walk date with Takane: it opens the shared date scene and plays the
 * "TakaneBeachWalk" lines one at a time with the speaker at the center-back slot. It then animates
 * a money gain of IncreaseFavor (500) and plays the "TakaneBeachWalkEnd" lines.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// たかねさんとデート
    /// PlayDateで呼び出されるためのコンポーネント
    /// </summary>
    public class TakaneBeachWalkDate : MonoBehaviourDateBase
    {
        [SerializeField,Title("BGM")]
        public AudioClip _bgm;

        public override CharacterID DateCharacter => CharacterID.Takane;
        public override string AskPopupMessage => "たかねさんを海にさそってみる？";
        public override List<DialogueData> DialogueDatas => DialogueCreater.GetDialogueData("TakaneBeachWalk");
        public List<DialogueData> EndDialogueDatas => DialogueCreater.GetDialogueData("TakaneBeachWalkEnd");

        /// <summary>
        /// NeedGold is not overridden, so it stays at the base 10000, and Play animates no cost.
        /// Play also writes nothing to save data itself.
        /// </summary>
        public override int IncreaseFavor => 500;

        public override async UniTask Play()
        {
            //演出
            await PlayDateScene.StartCharacterDate(SceneID.PictureBookPanelMap, _bgm, 30, 1.5f, 1f);

            //Textアドベンチャー
            foreach (DialogueData data in DialogueDatas)
            {
                await UniTask.WhenAll
                (
                    CharacterSpineManager.ChangeCharacter(CharacterPosition.Center_Back, data.Character, 0, data.Emotion), 
                    DialogController.SetDialogData(ContentID.Select_Adventure, data.Name, data.Dialog)
                );
            }

            // 金額増加
            await MoneyManager.PlayAddAnimAsync(IncreaseFavor);

            await DialogController.PlayEndSentence(EndDialogueDatas, ContentID.Select_Adventure);


        }
    }
}
