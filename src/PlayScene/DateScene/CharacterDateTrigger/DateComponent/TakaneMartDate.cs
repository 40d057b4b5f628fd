/*
 * Runs the town outing with Takane, ending in a credits sequence. After the shared date scene
 * opens, the 7500 cost is animated and the "TakaneMart" lines play. The screen then goes black
 * before StaffRoll swaps the background and plays the farewell music and the credits. Afterwards
 * it records TakaneMart in save data, animates a 1000 money gain and plays the "TakaneMartEnd"
 * lines.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using Obmelia.Audio;
using Obmelia.PlayEffect;
using Obmelia.UI;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// たかねさんとデート
    /// PlayDateで呼び出されるためのコンポーネント
    /// </summary>
    public class TakaneMartDate : MonoBehaviourDateBase
    {
        [SerializeField,Title("BGM")]
        public AudioClip _bgm;

        public override CharacterID DateCharacter => CharacterID.Takane;
        public override string AskPopupMessage => "たかねさんと街に出掛ける？";
        public override List<DialogueData> DialogueDatas => DialogueCreater.GetDialogueData("TakaneMart");
        public List<DialogueData> EndDialogueDatas => DialogueCreater.GetDialogueData("TakaneMartEnd");

        // 費用
        public override int NeedGold => 7500;

        public override int IncreaseFavor => 1000;

        public override async UniTask Play()
        {
            // 演出を共通化
            await PlayDateScene.StartCharacterDate(SceneID.MaterialShop, _bgm, 30f, 2f);

            // 費用
            await MoneyManager.PlayAddAnimAsync(-NeedGold);

            //Textアドベンチャー
            foreach (DialogueData data in DialogueDatas)
            {
                await UniTask.WhenAll
                (
                    CharacterSpineManager.ChangeCharacter(CharacterPosition.Center_Back, data.Character, 0, data.Emotion), 
                    DialogController.SetDialogData(ContentID.Select_Adventure, data.Name, data.Dialog)
                );
            }

            await DialogController.PlayEndSentence(null);

            // The black screen goes up first so the background reload inside StaffRoll happens out
            // of view; StaffRoll fades it back out itself once the new music has started.
            await Pictures.FadeIn(CommonPicturesID.BlackScreen, 150);

            await StaffRoll();

            await UniTask.Delay(350);
            await SaveDataDateInfo.Set_Date(DateID.TakaneMart);

            // 金額増加
            await MoneyManager.PlayAddAnimAsync(IncreaseFavor);

            await DialogController.PlayEndSentence(EndDialogueDatas, ContentID.Select_Adventure);


        }

        /// <summary>
        /// Expects the caller to have already faded in the black screen. It plays the credits
        /// between two 2500 ms waits, then dips to black and back once more and stops the music
        /// before returning, so the caller's next steps start without music.
        /// </summary>
        async UniTask StaffRoll()
        {
            await BackGroundMusic.Stop(100);
            await SceneController.LoadAsset_Background(SceneID.MaterialShop);

            await BackGroundMusic.Play("1_Farewell");
            await Pictures.FadeOut(CommonPicturesID.BlackScreen, 150);

            await UniTask.Delay(2500);
            await Credit.Play();
            await UniTask.Delay(2500);

            await Pictures.FadeIn(CommonPicturesID.BlackScreen, 400);

            await UniTask.Delay(350);

            await Pictures.FadeOut(CommonPicturesID.BlackScreen, 200);

            await BackGroundMusic.Stop(100);
        }
    }
}
