/*
 * Shows a hook's outcome and the caught fish's card. ShowResult sets the result image and text,
 * shows the text for one second and then hides it. OpenUI fills in the name, description and size
 * from the fish data, loads the rank badge sprite by name, copies the fish image to the quay image
 * and then opens the panel. FishingUIExtensions adds small fade and alpha helpers.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // The hook's outcome (caught or escaped) and the card of the caught fish with its name, rank badge and size
    public partial class FishingResultUI
    {
        [SerializeField] public Text _resultText;
        [SerializeField] public Image _resultImage;
        [SerializeField] public Text _fishSizeText;
        public LocalizeInfo _localizeInfo = new();

        public class LocalizeInfo
        {
            /// <summary>
            /// The text is read from the localize table on every access and is never cached.
            /// </summary>
            public string _success => LocalizeManager.LocalizeText("FISHING_RESULT_SUCCESS");
            public string _fail => LocalizeManager.LocalizeText("FISHING_RESULT_FAIL");
        }

        public async UniTask ShowResult(FishingResultInfo info, FishingResult result)
        {
            _resultImage.sprite = info.resultImage;
            _resultText.text = info.resultText;
            _resultText.gameObject.SetActive(true);
            await UniTask.Delay(1000);
            _resultText.gameObject.SetActive(false);
        }

        public async UniTask OpenUI(FishID fishID)
        {
            var handler = FishingHandler.Instance;
            var data = handler.GetFishData(fishID);
            Init(fishID);
            _fishNameText.text = LocalizeManager.LocalizeText(data.NameKey);
            _fishDescriptionText.text = LocalizeManager.LocalizeText(data.DescriptionKey);
            _fishSizeText.text = data.Size.ToString();
            _badgeImage.sprite = Resources.Load<Sprite>($"Sprites/Fish/Badge/{handler.GetBadgeImageName(fishID)}");
            // This copies whatever sprite _fishImage holds at this point, after Init has run.
            _quayFishImage.sprite = _fishImage.sprite;
            await OpenUI();
        }
    }

    public static class FishingUIExtensions
    {
        public static void Init(this TimelyRefreshUI ui) => ui.RefreshTimely();

        // fades the group in over the duration
        public static Tween Fade(this CanvasGroup group, float duration) => group.DOFade(1f, duration).From(0f);
        public static void SetAlpha(this CanvasGroup group, float alpha) => group.alpha = alpha;
        public static void SetAlpha(this Graphic graphic, float alpha)
        {
            // Color is a struct, so it is copied, changed and assigned back; setting
            // graphic.color.a directly would not compile.
            var color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }
}
