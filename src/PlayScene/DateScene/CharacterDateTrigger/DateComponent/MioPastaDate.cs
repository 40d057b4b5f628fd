/*
 * Runs the pasta date with Mio: it opens the shared date scene, plays the cost animation for
 * NeedGold, and steps through the "MioPasta" lines with the speaker at the center-back slot. After
 * one specific line it inserts a commemorative-photo sequence. The date is recorded in save data
 * inside that photo branch. Finally it animates a money gain of IncreaseFavor and plays the
 * "MioPastaEnd" lines.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using Obmelia.PlayEffect;
using Obmelia.UI;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// 秋山澪とデート
    /// PlayDateで呼び出されるためのコンポーネント
    /// </summary>
    public class MioPastaDate : MonoBehaviourDateBase
    {
        [SerializeField,Title("BGM")]
        public AudioClip _bgm;

        public override CharacterID DateCharacter => CharacterID.Mio;
        public override string AskPopupMessage => "秋山さんとスパゲッティを食べに行く？";
        public override List<DialogueData> DialogueDatas => DialogueCreater.GetDialogueData("MioPasta");
        public List<DialogueData> EndDialogueDatas => DialogueCreater.GetDialogueData("MioPastaEnd");

        // 費用
        public override int NeedGold => 500;

        public override int IncreaseFavor => 500;

        public override async UniTask Play()
        {
            //演出
            await PlayDateScene.StartCharacterDate(SceneID.Date_MaterialShop, _bgm, 30, 1.5f, 1f);

            //払う演出
            await MoneyManager.PlayAddAnimAsync(-NeedGold);

            //Textアドベンチャー
            foreach (DialogueData data in DialogueDatas)
            {
                // The character change and the dialogue text start together, and both must finish
                // before the next entry, so each DialogueData is one step of the text adventure.
                await UniTask.WhenAll
                (
                    CharacterSpineManager.ChangeCharacter(CharacterPosition.Center_Back, data.Character, 0, data.Emotion), 
                    DialogController.SetDialogData(ContentID.Select_Adventure, data.Name, data.Dialog)
                );

                // 最終日記念撮影
                if(data.Dialog == "え！秋山、これ歴史資料にしてるのか！？\nパスタを...？")
                {
                    // This branch matches only this exact dialogue text; if the data's wording
                    // changes, neither the save record nor the photo sequence runs during this
                    // Play.
                    await SaveDataDateInfo.Set_Date(DateID.MioPasta);

                    await Pictures.FadeIn(CommonPicturesID.MemoryCam, 50);
                    await UniTask.Delay(500);
                    await DialogController.SetDialogData(ContentID.Select_Bubble, "たかね", "記念撮影するんだ");
                    await Pictures.FadeOut(CommonPicturesID.MemoryCam, 100);
                    await UniTask.Delay(350);
                    await Pictures.FadeIn(CommonPicturesID.MemoryCamShutter, 0);
                    await UniTask.Delay(150);
                }
            }

            // Once all lines are done, the MemoryCam picture is shown again, before the money
            // gain.
            await Pictures.FadeIn(CommonPicturesID.MemoryCam, 0);

            // 金額増加
            await MoneyManager.PlayAddAnimAsync(IncreaseFavor);

            await DialogController.PlayEndSentence(EndDialogueDatas, ContentID.Select_Adventure);


        }
    }
}
