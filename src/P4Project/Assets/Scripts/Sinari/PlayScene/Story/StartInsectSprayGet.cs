/*
 * Runs a beach story event. Activation places the event character at TargetSpot[0] and rewrites
 * its saved location and action-state data. It also hides _mister at a fixed spot under Map and
 * prepares a paused three-second completion sequence. Play polls four volatile parameters once per
 * frame, but only while input is off and the ride UI is in game mode. When all four are set, it
 * builds a fresh sequence that calls Complete and EndEvent. EndEvent kills any held sequence,
 * completes the event and resolves the player spot, and Deactivate goes through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Ride;
using Sinari.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// ストーリー・あさみ「虫よけスプレー」
    /// </summary>
    public class StartInsectSprayGet : MonoBehaviourEventBase
    {
        /// <summary>
        /// Root of the beach scenery; PlaceCharacters hides all its children and then shows only
        /// the first one.
        /// </summary>
        [SerializeField]
        public GameObject _eventBeach;

        /// <summary>
        /// Kept inactive and reparented under Map at RightUpPosition by SetupEvent; Init records
        /// its starting local scale first.
        /// </summary>
        [SerializeField]
        public GameObject _mister;

        /// <summary>
        /// Every entry is switched on again each time Activate succeeds, through
        /// RefreshTimelyObjects.
        /// </summary>
        [Space]
        [SerializeField]
        public GameObject[] _timelyRefreshes;

        /// <summary>
        /// Paused completion sequence built in SetupEvent; EndEvent kills it and resets the field
        /// to default.
        /// </summary>
        public Sequence _sequence;
        
        public Vector3 _originalMisterLocalScale;
        
        public readonly Vector3 PlayerSpotPosition = new Vector3(2.8f, 0.13f);

        /// <summary>
        /// Local position in Map's space, given to _mister after it has been reparented under Map.
        /// </summary>
        public readonly Vector3 RightUpPosition = new Vector3(190f, 12f);
        
        /// <summary>
        /// No gating condition, so this event can always be set.
        /// </summary>
        public override bool CanSet => true;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            // Captured after base initialisation and before SetupEvent reparents _mister under
            // Map.
            this._originalMisterLocalScale = this._mister.transform.localScale;
        }
        
        #region Init / Activate / Deactivate Methods
        
        public override bool Activate()
        {
            if (!base.Activate())
            {
                // When base activation refuses, no character data is touched and nothing is set
                // up.
                return false;
            }
            
            // The first child of _character holds the EventCharacter. These Area and Sector values
            // from TargetSpot[1] are overwritten with TargetSpot[0]'s values by PlaceCharacters
            // during SetupEvent.
            EventCharacter character = _character.GetChild(0).GetComponent<EventCharacter>();
            character.MetaData.Area = BasicData.SpotToAreaLoad(this.TargetSpot[1].Location.Spot);
            character.MetaData.Sector = this.TargetSpot[1].Location.Sector;

            this.SetupEvent();
            this.RefreshTimelyObjects();
           
            return true;
        }

        public override bool Deactivate()
        {
            if (!base.Deactivate())
            {
                return false;
            }
            
            // Kills the held sequence, completes the event and resolves the player spot; skipped
            // when base deactivation reports failure.
            this.EndEvent();
            
            return true;
        }
        
        #endregion

        public override async UniTask Play(bool isGallery)
        {
            await base.Play(isGallery);
            // Play only finishes after the parameters are seen and the completion sequence is
            // built, which is at least 500 ms after they all become true.
            await this.WaitForVolatileParamsAsync();
        }
        
        #region プライベートメソッド

        /// <summary>
        /// Polls every frame until input is on, the ride UI is not in game mode, picture flags 5 to
        /// 8 are all set and flag 9 is still clear. The input and UI gate is the inverse of
        /// WaitForVolatileParamsAsync.
        /// </summary>
        public async UniTask WaitForPictureFlagsAsync()
        {
            while (true)
            {
                // Looked up again on every frame; First() throws if that scene has no root
                // objects.
                DontDestroyableSceneMisc dontDestroy
                    = SceneManager.GetSceneByName(nameof(DontDestroyableSceneMisc)).GetRootGameObjects().First().GetComponent<DontDestroyableSceneMisc>();
                
                if (!dontDestroy.CurInputState || RidePark.Instance.RideMainUIState == RidePark.RideMainUIUseState.Game)
                {
                    await UniTask.NextFrame();
                    continue;
                }
                
                var active = BasicData.PlayerDataActive;

                if (active.OwnPicture.GetFlags(5)
                    && active.OwnPicture.GetFlags(6)
                    && active.OwnPicture.GetFlags(7)
                    && active.OwnPicture.GetFlags(8)
                    && !active.OwnPicture.GetFlags(9))
                {
                    break;
                }

                await UniTask.NextFrame();
            }
        }

        /// <summary>
        /// Polls every frame. The parameters are only read while input is off and the ride UI is in
        /// game mode, and the loop ends once indices 0x15 through 0x18 are all true.
        /// </summary>
        public async UniTask WaitForVolatileParamsAsync()
        {
            while (true)
            {
                DontDestroyableSceneMisc dontDestroy
                    = SceneManager.GetSceneByName(nameof(DontDestroyableSceneMisc)).GetRootGameObjects().First().GetComponent<DontDestroyableSceneMisc>();
                
                if (dontDestroy.CurInputState || RidePark.Instance.RideMainUIState != RidePark.RideMainUIUseState.Game)
                {
                    await UniTask.NextFrame();
                    continue;
                }
                
                if (RidePark.Instance.Trump.VolatileParam[0x15]
                    && RidePark.Instance.Trump.VolatileParam[0x16]
                    && RidePark.Instance.Trump.VolatileParam[0x17]
                    && RidePark.Instance.Trump.VolatileParam[0x18])
                {
                    break;
                }

                await UniTask.NextFrame();
            }

            // A new sequence is built after the 500 ms pause and is not stored in _sequence. It
            // calls Complete and EndEvent after its 3 s interval, about 3.5 s after the parameters
            // were first seen set.
            await UniTask.Delay(500);
            
            this.CreateCompleteSequence();
        }

        public void SetupEvent()
        {
            this._eventBeach.SetActive(true);
            
            // 必要位置に移動
            this.PlaceCharacters();

            // 右上移動
            this._mister.SetActive(false);
            // Reparented under Map so that RightUpPosition is applied in Map's local space.
            this._mister.transform.SetParent(Map.transform);
            this._mister.transform.localPosition = this.RightUpPosition;

            // Paused straight away, so its callback fires only if something later plays this
            // sequence.
            this._sequence = this.CreateCompleteSequence().Pause();
        }

        /// <summary>
        /// Builds a 3-second interval followed by a callback that completes and ends the event;
        /// callers choose whether to pause it or let it run.
        /// </summary>
        public Sequence CreateCompleteSequence()
        {
            Sequence result = DOTween.Sequence();
            
            result.AppendInterval(3f);
            result.AppendCallback(() =>
            {
                this.Complete();
                this.EndEvent();
            });

            return result;
        }
        
        public void PlaceCharacters()
        {
            // 正直｢動けるようにさえすればいいや｣と思ったので簡易に
            // 「あさみ：掴んだり掴んでなかったり」の対応してない
            CharacterDefaultPosOrder cdp = Map.GetComponent<CharacterDefaultPosOrder>();
            
            // 魔王達:遊園地再訪n回目を参考に・・・
            List<CharacterDefaultPos> cdpList = cdp.GetPeopleDefaultPos(this.TargetSpot[0].Location.Sector);
            // Clears HasChange on each default-position entry for TargetSpot[0]'s sector and
            // removes entries from cdpList as it goes. The loop stops when the list is empty or
            // the sector lookup returns null; the null check short-circuits before Count is read.
            while (cdp.GetPeopleDefaultPos(this.TargetSpot[0].Location.Sector) != null && cdpList.Count != 0)
            {
                cdpList.First().HasChange = false;
                cdpList.Remove(cdpList.First());
            }
            
            foreach (Transform t in this._eventBeach.transform)
            {
                t.gameObject.SetActive(false);
            }

            this._eventBeach.transform.GetChild(0).gameObject.SetActive(true);

            _character.GetChild(0).gameObject.SetActive(true);

            var active = BasicData.PlayerDataActive;
            EventCharacter character = _character.GetChild(0).GetComponent<EventCharacter>();

            // When character flag 7 is set and the sprite library has a ChainMan key, the call
            // passes the negation of the current coordinate state, so the ChainMan coordinate is
            // toggled.
            if (active.Charcter.GetFlags(7) && character.SpriteChangeLib.IsExistCoordinateKey("ChainMan"))
            {
                character.ChangeCoordinate("ChainMan", !character.IsCoordinateChanged("ChainMan"));
            }
            
            // TargetSpot[0] stays unflagged while the character and its location data are
            // rewritten; HasChange is set back to true as the last step of this method.
            this.TargetSpot[0].HasChange = false;

            character.MetaData.Area = this.TargetSpot[0].Location.Spot;
            character.MetaData.Sector = this.TargetSpot[0].Location.Sector;

            character.IsDisplayEnabled = false;

            character.MetaData.IsStopped = true;
            character.GetComponent<Animator>().speed = 1;
            
            character.ChangeClothing("SwimwearUp2", 5);
            
            // Moves the character onto TargetSpot[0] using the Area and Sector set just above.
            character.PositionReset(this.TargetSpot[0], false, false, -1);
            
            #region Location処理 / 本当はEventCharacterに記載したかった・・・。
            // Self is dynamic, so these member names are resolved at run time and a mismatch only
            // fails when that line runs.
            dynamic locationData = character.GetComponent<LocationData>().Self;
            
            locationData.BasicDataVersion = BasicData.PlayerDataActive.BasicDataVersion;
            locationData.IsStopped = true;
            
            SinariEnums.ActionState[] copyStates
                = new SinariEnums.ActionState[BasicData.PlayerDataActive.AsamiActionHandle.LocationDataArray.Length];
            SinariEnums.ActionState[] saveStates
                = locationData.ActionStateArray;

            // Covers 39 indices (0 to 0x26), seven slots each. Indices equal to the character's
            // last area, Boat_Asami, Home or Yume_Asami are reset to Idling; every other slot
            // takes the state saved in AsamiActionHandle.
            for (int i = 0; i <= 0x26; i++)
            {
                _ = BasicData.SpotToIDLoad(i);

                if (i == (int) character.MetaData.LastArea || i == (int) SpotID.Boat_Asami || i == (int) SpotID.Home
                                                           || i == (int) SpotID.Yume_Asami)
                {
                    for (int j = 0; j <= 6; j++)
                    {
                        int value = BasicData.SpotToIDLoad(j, i);
                        saveStates[value] = SinariEnums.ActionState.Idling;
                    }
                }
                else
                {
                    for (int k = 0; k <= 6; k++)
                    {
                        int value2 = BasicData.SpotToIDLoad(k, i);
                        saveStates[value2] = BasicData.PlayerDataActive.AsamiActionHandle.LocationDataArray[value2].ActionState;
                    }
                }
            }
            
            locationData.ActionStateArray = saveStates;

            // Character recorded for TargetSpot[0]'s area and sector; it is the only saved ID left
            // Idling in the next loop.
            SinariEnums.CharacterID attention
                = BasicData.PlayerDataActive.SpotCharacter[(int) BasicData.SpotToAreaLoad(this.TargetSpot[0].Location.Spot), this.TargetSpot[0].Location.Sector];
            
            // Runs over indices 0 to 0x46. The three indices starting at the character's Area give
            // every saved character ID Busy, except the recorded one, which gets Idling. For
            // example, Area 10 covers 10, 11 and 12.
            for (int l = 0; l <= 0x46; l++)
            {
                if (l >= (int) character.MetaData.Area && l <= (int) (character.MetaData.Area + 2))
                {
                    for (int m = 0; m <= 6; m++)
                    {
                        SinariEnums.CharacterID characterID = BasicData.SaveCharacterID[m];
                        
                        if (attention != characterID)
                        {
                            int value3 = BasicData.SpotToIDLoad(l, characterID);
                            saveStates[value3] = SinariEnums.ActionState.Busy;
                        }
                        else
                        {
                            int value4 = BasicData.SpotToIDLoad(l, characterID);
                            saveStates[value4] = SinariEnums.ActionState.Idling;
                        }
                    }
                }
                else
                {
                    for (int n = 0; n <= 6; n++)
                    {
                        int value5 = BasicData.SpotToIDLoad(n, l);
                        copyStates[value5] = BasicData.PlayerDataActive.AsamiActionHandle.LocationDataArray[value5].ActionState;
                    }
                }
            }
            
            // AcceptBusyEvent becomes true if any checked slot is Busy, or, for indices below 40,
            // if ability 27 is on for that index's global level. It is never set back to false
            // here.
            for (int num = 0; num <= 0x46; num++)
            {
                int level = BasicData.PlayerDataActive.OwnGlobal.GetLevel(num);

                for (int num2 = 0; num2 <= 6; num2++)
                {
                    int value6 = BasicData.SpotToIDLoad(num2, num);
                    
                    if (saveStates[value6] == SinariEnums.ActionState.Busy
                        || (num < 40 && Sinari.UI.PlayerData.GetAbilityValue(level)[27]))
                    {
                        BasicData.PlayerDataActive.OwnGlobal.AcceptBusyEvent = true;
                    }
                }
            }
            #endregion

            (cdp.InitPeopleDefaultPos[cdp.GetDefaultPosOrderPriority(this.TargetSpot[0].Location.Sector)]
                .Single(other => other.TargetCharacter == this.TargetSpot[1].Location.CharacterID) as CharacterDefaultPos)
                .RewriteTargetSpot = this.TargetSpot[2];
            
            this.TargetSpot[0].HasChange = true;
        }

        public void EndEvent()
        {
            // The null-conditional skips Kill when no sequence is held.
            this._sequence?.Kill();
            this._sequence = default;
            
            // Complete
            this.Complete();
            
            // PlayerSpot
            try
            {
                // Any exception from the player-spot decision is caught and written to Console, so
                // EndEvent still finishes.
                this.PlayerSpotDecision();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            
            this._sequence = default;
        }

        public void RefreshTimelyObjects()
        {
            foreach (GameObject timelyRefresh in this._timelyRefreshes)
            {
                timelyRefresh.SetActive(true);
            }
        }
        
        /// <summary>
        /// Waits a frame at a time while mbb_ is true and leaves early once mba_'s token reports
        /// cancellation.
        /// </summary>
        public async UniTask WaitWhileRunningAsync()
        {
            CancellationToken cancelToken = this.mba_.Token;
            
            // ゲームブジェクトが終わるまで
            while (this.mbb_)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    break;
                }

                await UniTask.NextFrame(cancelToken);
            }
        }
        
        /// <summary>
        /// Contains no await, so the balloon is created synchronously before the returned task
        /// completes.
        /// </summary>
        public static async UniTask ShowBalloonAsync()
        {
            MiscellaneousCanvas.Instance.GetPanel(SinariEnums.UIID.Balloon).Create(SinariEnums.CharacterID.Asami, "Dialog", "0034");
        }
        
        #endregion

    }

}
