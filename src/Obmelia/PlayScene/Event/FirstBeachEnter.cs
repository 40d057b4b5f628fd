/*
 * Runs the first beach-entry event: Play waits ten seconds, opens the update view of BeachUI and
 * then its message window, while the public steps stage a short cutscene between _player and
 * _cleaner. Positions come from two spot positions tied to Fields.ClearDrink_X. The
 * Create…Sequence methods start DOTween sequences and hand them back so callers can await or stop
 * them, and the Place methods put the player where those tweens leave it. IsObmeliaFlagVisible is
 * shared across steps, and Activate and Deactivate only switch _eventBeach.
 */
using DG.Tweening;
using Obmelia.Controller;
using Obmelia.PlayScene.Beach;
using Obmelia.UI;
using Cysharp.Threading.Tasks;
using System;
using System.Threading;
using UnityEngine;
using static CommonAction;
using static DG.Tweening.DOTweenModuleUnityVersion;
using static GameManager;
using static ObmeliaCutscene;
using static PlayerCharacter;
using static BeachController;

namespace Obmelia.PlayScene.Event
{
    public class FirstBeachEnter : MonoBehaviourEventBase, ISpotEnterStart<Obmelia.PlayScene.Beach.Beach>, IAutoStartEvent
    {
        [SerializeField] public GameObject _eventBeach;
        [SerializeField] public GameObject _player;
        [SerializeField] public GameObject _cleaner;
        [Space]
        [SerializeField] public Transform _playerStart;
        [SerializeField] public Transform _playerFrontCleaner;
        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;
        public Sequence _sequence;
        /// <summary>
        /// Player and cleaner spots sit 2.2 apart on the ClearDrink_X line with y and z at zero;
        /// for ClearDrink_X = 10 the player spot is x 10.2 and the cleaner spot x 8.
        /// </summary>
        public readonly Vector3 PlayerSpotPosition = new Vector3(Fields.ClearDrink_X + 0.2f, 0.0f, 0.0f);
        public readonly Vector3 CleanerSpotPosition = new Vector3(Fields.ClearDrink_X - 2f, 0.0f, 0.0f);

        public override bool CanSet => false;

        public override void Init(EventID eventID)
        {
            EventID = eventID;
        }

        public override bool Activate()
        {
            _eventBeach.SetActive(true);
            return true;
        }

        public override bool Deactivate()
        {
            _eventBeach.SetActive(false);
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            // The delay passes ignoreTimeScale as false, so it runs on scaled time and stretches
            // or stalls with Time.timeScale.
            await UniTask.Delay(TimeSpan.FromSeconds(10.0), false, PlayerLoopTiming.Update, new CancellationTokenSource().Token);
            BeachUI.Instance.ShowUI(BeachUI.ViewType.Update);
            await BeachUI.Instance.OpenMessageWindow("clv0060_0060_0060");
        }

        public override UniTask<bool> Complete()
        {
            return UniTask.FromResult(true);
        }

        public void OnSpotEnter(SpotID spotID)
        {
            SpotEnter(spotID);
        }

        /// <summary>
        /// PlacePlayerAtBenchAsync contains no await, so this step finishes synchronously.
        /// </summary>
        public async UniTask MoveToLobbyAsync()
        {
            await PlacePlayerAtBenchAsync();
        }

        public async UniTask CleanerSwimAwayAsync()
        {
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Swim", 20f, true, false);
            // The cleaner tweens to two units left of its spot over two seconds, x 6 when
            // ClearDrink_X is 10, and the animation and flag change only after the tween
            // completes.
            await _cleaner.transform.DOMoveX(CleanerSpotPosition.x - 2f, 2f).AsyncWaitForCompletion();
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Front2_FistOnknee2", 15f, true, false);
            IsObmeliaFlagVisible = true;
            await ObmeliaUI.Instance.OpenMessageWindow("clv0060_0060_0110");
        }

        public void RemoveRoom()
        {
            _eventBeach.GetComponent<BeachController>().DEAD004_CGroom.Destroy();
        }

        public Sequence CreateApproachSequence()
        {
            var sequence = DOTween.Sequence();
            // Append then Join start both tweens together, so the sequence lasts 0.5 seconds; with
            // ClearDrink_X at 10 the cleaner ends at x 7 and the player at x 11.7.
            sequence.Append(_cleaner.transform.DOMoveX(CleanerSpotPosition.x - 1f, 0.2f));
            sequence.Join(_player.transform.DOMoveX(PlayerSpotPosition.x + 1.5f, 0.5f));
            sequence.Play();
            return sequence;
        }

        public void RestorePlayerControl()
        {
            _eventBeach.transform.Find("ProCamera2D").gameObject.SetActive(true);
            // The controller is disabled while the position is written and enabled afterwards, so
            // it is not running during the move to PlayerSpotPosition.
            _player.GetComponent<BeachCharacterControll>().enabled = false;
            _player.transform.position = PlayerSpotPosition;
            _player.GetComponent<BeachCharacterControll>().enabled = true;
            // Abs times minus one makes the x scale negative whatever its sign was, so 1 and -1
            // both become -1.
            _player.transform.localScale = new Vector3(Mathf.Abs(_player.transform.localScale.x) * -1, _player.transform.localScale.y, _player.transform.localScale.z); // 反転を維持する
            _player.GetComponent<BeachCharacterControll>().IsKeyDisable = false;
            ObmeliaUI.Instance.SwitchTo(EUINumber.PlayerControl, false);

            // A fresh array of seven false entries replaces the shown flags before every
            // timely-refresh object is switched back on.
            IsObmeliaFlagShows = new bool[7];
            foreach (var timelyRefresh in _timelyRefreshes)
            {
                timelyRefresh.gameObject.SetActive(true);
            }
        }

        public void NotifyGallery()
        {
            CommonAction.TriggerGalleryNotification(SituationID.LapTop_01);
            CommonAction.RefreshSpotTimeDisplay();
        }

        public async UniTask CleanerReturnAsync()
        {
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Front2_HandsUp", 20f, true, false);
            await _cleaner.transform.DOMoveX(CleanerSpotPosition.x, 2f).AsyncWaitForCompletion();
        }

        public Sequence CreateDiveSequence()
        {
            var sequence = DOTween.Sequence();
            // Both tweens are joined at time zero; the player reaches y -2 in 1.5 seconds and the
            // cleaner y -1 in 2, so the sequence lasts 2 seconds.
            sequence.Join(_player.transform.DOMoveY(PlayerSpotPosition.y - 2f, 1.5f));
            sequence.Join(_cleaner.transform.DOMoveY(CleanerSpotPosition.y - 1f, 2f));
            sequence.Play();
            return sequence;
        }

        public void PlaceAfterDive()
        {
            // The player lands at x spot + 1.5 and y -2, where the approach and dive tweens leave
            // it; the cleaner goes back to its own spot.
            _player.transform.position = PlayerSpotPosition + new Vector3(1.5f, -2f, 0);
            _playerFrontCleaner.transform.position = new Vector3(PlayerSpotPosition.x + 1.5f, PlayerSpotPosition.y - 1.5f, 0);
            IsObmeliaFlagVisible = true;
            _cleaner.transform.position = CleanerSpotPosition;
        }

        public void PlaceAfterDiveHandsUp()
        {
            // Unlike PlaceAfterDive, this leaves the cleaner where it is, switches it to the
            // hands-up pose and hides the flag.
            _player.transform.position = PlayerSpotPosition + new Vector3(1.5f, -2f, 0);
            _playerFrontCleaner.transform.position = new Vector3(PlayerSpotPosition.x + 1.5f, PlayerSpotPosition.y - 1.5f, 0);
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Front2_HandsUp", 20f, true, false);
            IsObmeliaFlagVisible = false;
        }

        public async UniTask PlayerNoseDiveAsync()
        {
            _eventBeach.GetComponent<BeachController>().Chikusei.GetComponent<CommonObject>().SetAnimation("Default30", 10f, true, false, -5.5f);
            // The controller is turned off and the x scale forced positive, the opposite facing to
            // RestorePlayerControl, before the nose-dive tween moves the player to createŨagari_X
            // + 1.
            _player.GetComponent<BeachCharacterControll>().enabled = false;
            _player.transform.localScale = new Vector3(Mathf.Abs(_player.transform.localScale.x), _player.transform.localScale.y, _player.transform.localScale.z);
            _player.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Action_AirplaneNoseDive", 10f, true, false);
            await _player.transform.DOMoveX(Fields.createŨagari_X + 1f, 2f).AsyncWaitForCompletion();
        }

        public Sequence CreateSinkSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Join(_player.transform.DOMoveY(PlayerSpotPosition.y - 1f, 2f));
            sequence.Join(_cleaner.transform.DOMoveY(CleanerSpotPosition.y - 1f, 2f));
            sequence.Play();
            return sequence;
        }

        public void ShiftPlayerAndSetupResource()
        {
            // The offset is relative to the current position, so each call moves the player again;
            // from (11.7, -2) one call gives (13.5, -4.4).
            var position = _player.transform.position;
            position += new Vector3(1.8f, -2.4f, 0);
            _player.transform.position = position;
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Front2_HandsUp", 20f, true, false);
            IsObmeliaFlagVisible = false;
            // SetupResource runs after the shift and pose change; otherwise this matches
            // ShiftPlayer.
            SetupResource();
        }

        public void ShiftPlayer()
        {
            var position = _player.transform.position;
            position += new Vector3(1.8f, -2.4f, 0);
            _player.transform.position = position;
            _cleaner.transform.Find("Skeleton").GetComponent<CharacterAnimator>().SetAnimation("Front2_HandsUp", 20f, true, false);
            IsObmeliaFlagVisible = false;
        }

        public async UniTask FadeInAndMoveAsync()
        {
            // BlackEnd is awaited first, so the bench placement happens only after it completes.
            await BlackEnd();
            await MoveToLobbyAsync();
        }

        public static async UniTask PlacePlayerAtBenchAsync()
        {
            PlayerCharacter.Instance.SetWorldPosition(LobbyController.Instance.Bench.GuidePosition);
        }
    }
}
