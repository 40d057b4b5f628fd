/*
 * Runs a gold-paid draw. StartContent takes NeedGold from the gold cost and picks an entry from
 * SealDatas, whose ten weights add up to 48. It hands the entry to _sealGachaUI, waits until the
 * UI reports IsGachaEnd and only then applies it through GrantReward; if the gold can't be taken,
 * a dialogue is shown and nothing is drawn. EndContent shows the UI, calls EndGacha and hides it
 * two seconds later, and the static GrantReward sends each reward type to its own store on Core.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Content
{
    public partial class SealGacha : ContentBase
    {
        [SerializeField]
        public SealGachaUI _sealGachaUI;
        
        /// <summary>
        /// 基石的概率抽取数据
        /// </summary>
        public static readonly List<RandomData<RewardData>> SealDatas = new()
        {
            new (new SealRewardData(SealID.MemorialPhotoAlbum), 4),
            new (new SealRewardData(SealID.Game), 4),
            new (new RewardData(RewardType.Gold, 100), 5),
            new (new RewardData(RewardType.Gold, 200), 5),
            new (new RewardData(RewardType.Gold, 500), 5),
            new (new RewardData(RewardType.Gold, 1000), 5),
            new (new RewardData(RewardType.Favor, 1000), 5),
            new (new RewardData(RewardType.Favor, 2000), 5),
            new (new RewardData(RewardType.Favor, 5000), 5),
            new (new RewardData(RewardType.Favor, 10000), 5),
        };
        
        public const int NeedGold = 100;

        public override void Init(ContentID contentID)
        {
            base.Init(contentID);
        }

        /// <summary>
        /// Because this is async void, the caller regains control at the first await and cannot
        /// await the draw or catch its exceptions.
        /// </summary>
        public override async void StartContent()
        {
            // If Core returns no gold cost, ?. yields null and ?? turns it into false, so a
            // missing cost is handled the same as too little gold.
            if(Core.GetCost(CostID.Gold)?.Use(NeedGold) ?? false)
            {
                var data = RandomGenerator.Get(SealDatas, true);
                _sealGachaUI.StartGacha(data);
                // Gold is already spent before this wait, and the reward is granted only once
                // IsGachaEnd turns true.
                await UniTask.WaitUntil(() => _sealGachaUI.IsGachaEnd == true);

                GrantReward(data);
            }
            else
            {
                Core.CreateDialogue(text: Extensions.SetLanguageValue(this,zh: "金币不足", en: "Insufficient gold coins"));
            }
        }

        public override async void EndContent()
        {
            _sealGachaUI.gameObject.SetActive(true);
            _sealGachaUI.EndGacha();

            await UniTask.WaitForSeconds(2.0f);
            _sealGachaUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// Seal rewards must be SealRewardData, because the result of the as-cast is used without a
        /// check; reward types that have no case are ignored.
        /// </summary>
        public static void GrantReward(RewardData data)
        {
            switch (data.rewardType)
            {
                case RewardType.Seal:
                    SealRewardData sealRewardData = data as SealRewardData;
                    Core.GetSeal(sealRewardData.sealID).IncreaseLimit(sealRewardData.Count);
                    break;
                case RewardType.Gold:
                    Core.GetCost(CostID.Gold).Gain(data.Count);
                    break;
                case RewardType.Favor:
                    Core.CreateHintNotification(Extensions.SetLanguageValue(null, zh: "好感度上级", en: "Favor increased"), SpriteHelper.GetSprite(data.IconAssetID));
                    Core.GetCharacter(CharacterID.Primary).GainFavor(data.Count);
                    break;
                case RewardType.Seed:
                    Core.GetCost(CostID.Seed).Gain(data.Count);
                    break;
                default:
                    break;
            }
        }
    }
}
