/*
 * Runs the washer settings mini game: each WasherOptionID maps to a WasherOptionItem whose value
 * the player adjusts toward a target. The game counts as clear only when every item's value equals
 * its profit value, and CheckClear then calls ClearMiniGame. Items fetch their icons through
 * GetWasherOptionSprite and GetProfitStateSprite. Refresh compares item values against
 * ProfitOptionValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace Obmelia.PlayScene.MiniGame.RunWasher
{
    public partial class RunWasher : MiniGameBase, IRefreshable
    {
        /// <summary>
        /// Keyed by option ID; Refresh indexes it with each key of ProfitOptionValues, so a key
        /// missing here throws KeyNotFoundException.
        /// </summary>
        [Space]
        [SerializeField] public Dictionary<WasherOptionID, WasherOptionItem>
            _washerOptionItems;

        [SerializeField] public Dictionary<WasherOptionID, Sprite>
            _washerOptionSprites;

        /// <summary>
        /// Holds the state icon for true, where the value matches its target, and for false.
        /// </summary>
        [SerializeField] public Dictionary<bool, Sprite>
            _profitStateSprites;

        [Space]
        [SerializeField] public RunButton _runButton;

        [Space]
        [SerializeField] public AudioClip _runWasherAudioClip;

        /// <summary>
        /// When this holds no entries, All returns true, so Refresh returns true.
        /// </summary>
        public readonly Dictionary<WasherOptionID, int> ProfitOptionValues =
            new Dictionary<WasherOptionID, int>();

        /************************************************************/
        // Etc
        /************************************************************/

        public override string Name => "표시창 탈수";

        public override MiniGameType Type => MiniGameType.RunWasher;

        public override string GuideText =>
            "빨래의 무게는 100 보라색의 무게는 50, 파란색의 무게는 30";

        public override bool CanSet => true;

        /************************************************************/
        // Init
        /************************************************************/

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            // Sets the run button's label for its on and off states.
            _runButton.SetTextOnAction("탈수중");
            _runButton.SetTextOffAction("탈수시작");
        }

        /************************************************************/
        // Washer Option
        /************************************************************/

        public Sprite GetWasherOptionSprite(WasherOptionID washerOptionID)
        {
            return _washerOptionSprites[washerOptionID];
        }

        public Sprite GetProfitStateSprite(bool isProfit)
        {
            return _profitStateSprites[isProfit];
        }

        public void CheckClear()
        {
            if(IsClear() == true)
            {
                ClearMiniGame();
            }
        }

        public bool IsClear()
        {
            // All stops at the first item whose value differs from its profit value, and an empty
            // dictionary counts as clear.
            return _washerOptionItems.Values.All(mirrorStain => mirrorStain.IsProfitValue() == true);
        }

        /************************************************************/
        // Mini Game Runner Interface
        /************************************************************/

        public override async UniTask Clear()
        {
            await base.Clear();
        }

        /************************************************************/
        // Refreshable Interface
        /************************************************************/

        public bool Refresh()
        {
            var isEqualsProfit = false;

            // True only when every entry's option holds exactly the listed value. For example, an
            // entry of 3 for an option whose item holds 3 passes, and one holding 4 makes the
            // result false.
            isEqualsProfit = ProfitOptionValues.All(profitOptionValue =>
                _washerOptionItems[profitOptionValue.Key]._washerOptionData.Value == profitOptionValue.Value);

            return isEqualsProfit;
        }
    }
}
