/*
 * Runs the non-gallery ending of the beach-cleaning completion event as a chain of awaited steps:
 * it starts RespawnTrashAsync without awaiting it, plays a collect tween, refreshes the current
 * chapter, waits through PlayTrashAsync, starts a one-second fade, plays a camera tween, places
 * the character, waits MoveCameraAsync, refreshes the chapter again and finishes. Both tween steps
 * share the _sequence field, which is overwritten before each await. The event's lifecycle
 * overrides all report success without doing work.
 */
using System;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class CompleteBeachCleaning : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventBeach;
        [SerializeField, Space] public GameObject[] _timelyRefreshes;
        /// <summary>
        /// Holds whichever DOTween sequence Play is currently awaiting; it is reassigned for each
        /// tween step.
        /// </summary>
        public Sequence _sequence;

        public readonly Vector3 LeftBottomPosition = new Vector3(9, -2, 0);
        public readonly Vector3 RightTopPosition = new Vector3(32, 2, 0);
        /// <summary>
        /// World position that PlaceCharacter moves the found character to.
        /// </summary>
        public readonly Vector3 CharacterSpotPosition = new Vector3(26, -2.5f, 0);

        public override bool CanSet
        {
            get
            {
                return true;
            }
        }

        public override void Init(EventID eventID)
        {
        }

        public override bool Activate()
        {
            return true;
        }

        public override bool Deactivate()
        {
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            if (isGallery)
            {
            }
            else
            {
                // 再生成
                RespawnTrashAsync().Forget();
                // 再生成したごみ回収
                _sequence = CreateCollectSequence();
                // The destroy token cancels this wait if the component is destroyed while the
                // tween runs.
                await _sequence.Play().WithCancellation(this.GetCancellationTokenOnDestroy());

                // First of two chapter refreshes; this one follows the collect tween, the second
                // follows the camera moves.
                RefreshChapter();

                // ごみの再生
                await PlayTrashAsync();
                // ごみのフェードアウト
                FadeOutTrashAsync(1).Forget(); ;
                // カメラをプレイヤーの方に向ける前に移動
                var moveSettings = new CameraMoveSettings();
                // The settings are passed by ref with default values, so duration is 0.
                _sequence = CreateCameraMoveSequence(ref moveSettings);
                await _sequence.Play().WithCancellation(this.GetCancellationTokenOnDestroy());
                // Placed only after the camera tween completes and before the one-second
                // MoveCameraAsync wait.
                PlaceCharacter();
                await MoveCameraAsync(1);

                // カメラをフォーカスレイヤーに戻す
                RefreshChapter();

                await FinishAsync();
            }
        }

        public override UniTask<bool> Complete()
        {
            return UniTask.FromResult(true);
        }

        /// <summary>
        /// 消えていたごみを全て自分の周りに生成する
        /// </summary>
        public async UniTask RespawnTrashAsync()
        {
            await UniTask.NextFrame();
        }

        public void ScatterTrash()
        {
            ECB currentChapter = ECB.kwj.eul[ECA.Current.chapter];
            // Entries whose Publish is false are skipped; each published entry gets its own random
            // spot, x an integer from 16 to 25 because the int overload of Random.Range excludes
            // its maximum, and y a float from -2.5 to 0.
            for (int l = 0; l < currentChapter.ewk.Count; l++)
            {
                if (currentChapter.ewk[l].Publish == false)
                {
                    continue;
                }
                currentChapter.ewk[l].jOp.SetPosition(new Vector3(UnityEngine.Random.Range(16, 26), UnityEngine.Random.Range(-2.5f, 0), 0), true);
            }
        }

        public Sequence CreateCollectSequence()
        {
            return DOTween.Sequence();
        }

        public void RefreshChapter()
        {
            ECB currentChapter = ECB.kwj.eul[ECA.Current.chapter];
            currentChapter.kvr();
        }

        public async UniTask PlayTrashAsync()
        {
            // Task.Delay runs on the .NET timer, so this one-second wait ignores Unity's timeScale
            // and pausing.
            await Task.Delay(1000);
        }

        public async UniTask FadeOutTrashAsync(float duration)
        {
            // Duration is in seconds; for example 1 becomes a 1000 ms delay.
            await Task.Delay(TimeSpan.FromSeconds(duration));
        }

        public Sequence CreateCameraMoveSequence(ref CameraMoveSettings a)
        {
            return DOTween.Sequence();
        }

        public void LoadWorkSpace()
        {
            // Picks the workspace for the chapter held by the current scene's kvu.
            var workSpace = kvn.Prefabs.GetWorkSpace(SceneWarehouse._CurrentScene.kvu.chapter);
        }

        public async UniTask MoveCameraAsync(float duration)
        {
            await Task.Delay(TimeSpan.FromSeconds(duration));
        }

        public Sequence CreateCameraReturnSequence(ref CameraReturnSettings a)
        {
            // Returns null rather than a sequence, so a caller must not call Play on the result.
            return null;
        }

        public void PlaceCharacter()
        {

            // Find matches the exact name among active objects only; with no match it returns null
            // and the character is not moved.
            GameObject kycharacter = GameObject.Find("Character(Locali21)");
            if (kycharacter != null)
            {
                kycharacter.transform.position = CharacterSpotPosition;
            }
        }

        /// <summary>
        /// コンプリート演出をフェードで終了させる
        /// </summary>
        public async UniTask FinishAsync()
        {
        }

        public static async UniTask EndAsync()
        {
        }

        public struct CameraMoveSettings
        {
            public System.Single duration;
        }
        public struct CameraReturnSettings
        {
            public System.Single duration;
        }
    }
}
