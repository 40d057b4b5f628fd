/*
 * Presents a shrine location made of sectors keyed by SectorID, with only one sector visible at a
 * time. Init briefly activates the five sectors it names, runs Show, then turns everything off
 * again through Hide. Show and MoveSector both switch sector objects on or off, then call every
 * TimelyRefreshes entry and SetSE. MoveSector does not change CurrentSector; SetCurrentSector is
 * the only method here that sets it. ApplyLocalizeData passes localization to each sector in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shrine
{
    public partial class Shrine : Spot, ILocalizable, ITimelyRefresh
    {
        /// <summary>
        /// Every SectorID used as CurrentSector or passed in as a sector int must be a key here, or
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<SectorID, ShrineSector> _sectors;

        [Space]
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        public Sequence _sequence;
        /// <summary>
        /// After Show or MoveSector sets sector visibility, each entry gets RefreshTimely.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new List<ITimelyRefresh>();
        public SectorID _prevSector;
        public SectorID _currentSector;

        public SectorID PrevSector { get => this._prevSector; set => this._prevSector = value; }
        public SectorID CurrentSector { get => this._currentSector; set => this._currentSector = value; }
        /// <summary>
        /// A new dictionary is built on every read, keyed by each SectorID cast to int.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints => this._sectors.ToDictionary(
            keyValuePair => (int)keyValuePair.Key,
            keyValuePair => keyValuePair.Value.SetPoints
        );
        public override bool IsCanExitToMapSpot => true;
        /// <summary>
        /// Joins the CurrentSector name with the current sector's own name, so it throws if
        /// CurrentSector is not a key.
        /// </summary>
        public override string Name => $"{this.CurrentSector.GetName()} {this._sectors[this.CurrentSector].GetSectorName()}";

        /// <summary>
        /// 現在の場所情報を元に画像等を切り替え
        /// <para>先に指定範囲のオブジェクトを初期化せずに<see cref="Show"/>と<see cref="Hide"/>で初期化</para>
        /// </summary>
        /// <param name="spotID"></param>
        public override void Init(SpotID spotID)
        {
            // Each named sector is made active before Show, so it becomes active at least once
            // even though Show then keeps only the current one.
            this._sectors[SectorID.Main].gameObject.SetActive(true);
            this._sectors[SectorID.Entrance].gameObject.SetActive(true);
            this._sectors[SectorID.Stairs].gameObject.SetActive(true);
            this._sectors[SectorID.SideA].gameObject.SetActive(true);
            this._sectors[SectorID.SideB].gameObject.SetActive(true);
            this.Show();

            // Everything is switched off again and Hide deactivates the spot itself, so Init
            // leaves the shrine hidden.
            this._sectors[SectorID.Main].gameObject.SetActive(false);
            this._sectors[SectorID.Entrance].gameObject.SetActive(false);
            this._sectors[SectorID.Stairs].gameObject.SetActive(false);
            this._sectors[SectorID.SideA].gameObject.SetActive(false);
            this._sectors[SectorID.SideB].gameObject.SetActive(false);
            this.Hide();
        }

        /// <summary>
        /// ローカライズデータを適用する
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            // Each await finishes before the next sector starts, in dictionary enumeration order.
            foreach (var keyValuePair in this._sectors)
            {
                await keyValuePair.Value.ApplyLocalizeData();
            }
        }

        /// <summary>
        /// プレイデータを元に描画する
        /// </summary>
        public override void ApplyPlayData()
        {
        }

        public override int Distance(int from, int to)
        {
            // The from argument is unused; the result is how far to is from the nearer of ToHaniwa
            // and Concert, e.g. 0 when to equals Concert.
            int from_toMax = Mathf.Abs(to - (int)DirectionID.ToHaniwa);
            int from_toMin = Mathf.Abs(to - (int)DirectionID.Concert);
            return Mathf.Min(from_toMax, from_toMin);
        }

        public override string GetSectorName(int sectorID)
        {
            return this._sectors[(SectorID)sectorID].GetSectorName();
        }

        public override bool CanMoveSector(int sectorID) => this._sectors[(SectorID)sectorID].CanMoveSector();

        public override string CannotMoveSectorReason(int sectorID) => this._sectors[(SectorID)sectorID].CannotMoveSectorReason();

        /// <summary>
        /// キャラクターセットポイントを取得
        /// </summary>
        /// <param name="sectorID"></param>
        /// <param name="setPointID"></param>
        /// <returns></returns>
        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            // Throws if setPointID is not a key in that sector's SetPoints.
            return this._sectors[(SectorID)sectorID].SetPoints[setPointID];
        }

        /// <summary>
        /// 移動方向を取得する
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public Vector2 GetMoveDirection(SectorID from, SectorID to)
        {
            // 初期化
            if (from == SectorID.None || to == SectorID.None)
            {
                // A None endpoint gives no direction.
                return Vector2.zero;
            }

            // 参拝エリア
            if (from == SectorID.Main && to == SectorID.Entrance)
            {
                return new Vector2(-1, 1);
            }
            // Pairs only match in the order written; a reversed pair such as Stairs to Main
            // reaches the final zero return.
            if (from == SectorID.Main && to == SectorID.Stairs)
            {
                return new Vector2(0, -1);
            }
            if (from == SectorID.Entrance && to == SectorID.Stairs)
            {
                return new Vector2(-1, -1);
            }
            // おみくじエリア
            if (from == SectorID.SideA && to == SectorID.SideB)
            {
                return new Vector2(-1, -0.15f);
            }

            // Unlisted pairs, including moves between the two areas, give no direction.
            return Vector2.zero;
        }

        // 場所情報を移動
        public override async UniTask<bool> Enter()
        {
            // Enter only shows the current sector and always reports success.
            this.Show();

            return true;
        }
        // 場所情報を初期設定に戻す
        public override async UniTask<bool> Exit()
        {
            // Exit changes nothing and always reports success.
            return true;
        }

        // 場所情報を表示
        public override void Show()
        {
            // The spot itself is activated first, then every sector is hidden and only
            // CurrentSector is reactivated.
            this.gameObject.SetActive(true);

            foreach (var keyValuePair in this._sectors)
            {
                keyValuePair.Value.gameObject.SetActive(false);
            }
            this._sectors[this.CurrentSector].gameObject.SetActive(true);
            foreach (var refresh in this.TimelyRefreshes)
            {
                refresh.RefreshTimely();
            }

            this.SetSE();
        }

        public override void Hide()
        {
            foreach (var keyValuePair in this._sectors)
            {
                keyValuePair.Value.gameObject.SetActive(false);
            }

            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// sectorを移動する
        /// </summary>
        /// <param name="sectorID"></param>
        /// <returns></returns>
        public override async UniTask MoveSector(int sectorID)
        {
            // The sector being left stays visible only while IsPlayerInCurrentSector is true.
            this._sectors[this.CurrentSector].gameObject.SetActive(this.IsPlayerInCurrentSector);
            this._sectors[(SectorID)sectorID].gameObject.SetActive(true);
            this.SetSE();
            foreach (var refresh in this.TimelyRefreshes)
            {
                refresh.RefreshTimely();
            }

            // アニメーション
            await this._sectors[(SectorID)sectorID].DirectingMove();
        }

        public override void SetCurrentSector(int sectorID)
        {
            // The int is cast without a check; a value missing from _sectors fails later on
            // lookup.
            this.CurrentSector = (SectorID)sectorID;
        }

        public void RefreshTimely()
        {
        }
    }
}
