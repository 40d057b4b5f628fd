/*
 * Fills and shows the detail popup for the fish picked in the illustration grid.
 * Init(FishIllustration) wires the close button to the owning illustration's HidePopup.
 * Init(FishID) runs on each selection: it activates the object, then copies the fish's catch
 * point, size, rank, immigrant flag, image, sell price and localized name into the UI. The three
 * section titles are set apart in ApplyLocalizeData, not in Init(FishID).
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.Settings;
using Obmelia.PlayScene.Content;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class FishIllustrationPopup : ClosableUI, IInitializable<FishIllustration>, IInitializable<FishID>, ILocalizable
    {
        [SerializeField] public Button _closeButton;

        [Space]
        [SerializeField] public Text _nameText;
        [SerializeField] public GameObject _irochiIcon;
        [SerializeField] public Image _fishImage;

        [Space]
        [SerializeField] public Text _sellPriceText;

        [Space]
        [SerializeField] public Text _catchPointTitleText;
        [SerializeField] public SerializedDictionary<FishCatchPoint, Sprite> _catchPointSprites = new();
        [SerializeField] public Image _catchPointImage;
        [SerializeField] public Text _catchPointText;

        [SerializeField] public Text _sizeTitleText;
        [SerializeField] public SerializedDictionary<FishSize, Sprite> _fishSizeSprites = new();
        [SerializeField] public Image _sizeImage;
        [SerializeField] public Text _sizeText;

        [SerializeField] public Text _rankTitleText;
        [SerializeField] public SerializedDictionary<FishRank, Sprite> _rankSprites = new();
        [SerializeField] public Image _rankImage;

        public FishIllustration _fishIllustration;

        public void Init(FishIllustration fishIllustration)
        {
            _fishIllustration = fishIllustration;

            // The listener is added, not replaced, so each extra call of this Init adds another
            // handler that calls HidePopup.
            _closeButton.onClick.AddListener(() => _fishIllustration.HidePopup());
        }

        public void Init(FishID fishID)
        {
            // The object is activated before its contents are filled; FishIllustration opens it
            // afterwards through OpenPopup.
            this.gameObject.SetActive(true);

            var master = FishMaster.Instance;
            var playData = FishMaster.Instance.PlayData;
            var fishData = master.GetFish(fishID);
            // Rank is computed from play data, while catch point and size are read from the
            // fishData record.
            var fishRank = playData.GetCalculateFishRank(fishID);

            // 魚属性.
            var infos = new (Image image, Text text, Sprite sprite)[]
            {
                (_catchPointImage, _catchPointText, _catchPointSprites[fishData.CatchPoint]),
                (_sizeImage, _sizeText, _fishSizeSprites[fishData.Size]),
                (_rankImage, null, _rankSprites[fishRank]),
            };
            // Each tuple pairs a target image with the sprite looked up by that fish attribute;
            // the rank row passes null text, so only its image changes.
            foreach (var (image, text, sprite) in infos)
            {
                image.sprite = sprite;

                // The catch point and size labels show the sprite asset's name, so renaming those
                // sprites changes the visible text.
                if (text != null)
                    text.text = sprite.name;
            }

            // いろち表示.
            _irochiIcon.SetActive(playData.IsImmigrantFish(fishData.FishID));

            // 魚画像設定.
            IllustrationHelper.ApplyFishSprite(fishData, _fishImage);

            // 販売額.
            _sellPriceText.text = fishData.SellPrice.ToPriceExpression();
            _nameText.text = LocalizedAssetLoader.LocalizeText(fishData.NameKey);
        }

        public async UniTask ApplyLocalizeData()
        {
            _catchPointTitleText.text = LocalizedAssetLoader.LocalizeText("HeroineFishPage_CatchPointTitle");
            _sizeTitleText.text = LocalizedAssetLoader.LocalizeText("HeroineFishPage_SizeTitle");
            _rankTitleText.text = LocalizedAssetLoader.LocalizeText("HeroineFishPage_RankTitle");
        }

        public override void OnCloseRequest()
        {
            // Going through the owner unselects the highlighted slot and clears its selection
            // before the base close logic runs.
            _fishIllustration.HidePopup();

            base.OnCloseRequest();
        }
    }
}
