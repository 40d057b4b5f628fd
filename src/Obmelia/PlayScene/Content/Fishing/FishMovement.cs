/*
 * Continues Fish with the bait-touch sequence, the chance of a bite, catch logging, animator
 * helpers and per-frame steering. Touching chains DOTween sequences through _sequence and ends
 * either by setting State to Catch (via StopBait) or by moving back to _destination and resuming
 * Normal. Catching waits one second, rolls a one-in-ten chance, and drives camera shake, zoom and
 * haptics while the rod is in water. Catch records or updates the FishLog entry for this ID in the
 * shared fishing data and then sends the fish swimming again. UpdateMovement only acts in the
 * Normal state and moves the transform straight, without physics forces.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Content.Fishing
{
    public partial class Fish
    {
        /// <summary>
        /// Runs the bite sequence to its end, then turns toward the target direction and re-aims
        /// whenever that direction changes during the turn. It gives up early if the bait target is
        /// gone while the fish is inside the area. Otherwise, after a motion-defined delay, it
        /// hands off to EndTouch.
        /// </summary>
        public async UniTask Touching(FishingBait bait)
        {
            _currentFishBody.animator.SetBool("Eat", false);
            _sequence = CreateBiteSequence();
            // AsyncWaitForKill completes when the sequence is killed, so this waits out the full
            // bite sequence.
            await _sequence.AsyncWaitForKill();

            int fishToDestDirection = DestinationDirection();
            // Kills any tweens still running on the transform so they do not fight with the
            // rotation that follows.
            transform.DOKill();
            _sequence = Rotate(fishToDestDirection - transform.rotation.eulerAngles.z);

            // 히트 중일때
            while (DOTween.IsTweening(_sequence))
            {
                float angle = transform.rotation.eulerAngles.z;
                int newDirection = DestinationDirection();
                // Only a fish that IsSwimming reacts to a changed direction. The old rotation is
                // killed before a new one starts from the current angle.
                if (IsSwimming() && newDirection != fishToDestDirection) // 방향 되돌리기
                {
                    fishToDestDirection = newDirection;
                    _sequence.Kill();
                    _sequence = Rotate(fishToDestDirection - angle);
                }

                // In this early exit, StopBait sets State to Catch and a fresh bite sequence is
                // started. EndTouch is skipped, so the fish does not return to _destination.
                if (_isInside && TargetBait() == null) // 세부 목적지도 없을 때
                {
                    StopBait();
                    CreateBiteSequence();
                    return;
                }

                await UniTask.NextFrame();
            }

            // The delay comes from the current body's motion data and is measured in seconds.
            await UniTask.Delay(TimeSpan.FromSeconds(_currentFishBody._currentMotion.time4P4));

            // EndTouch is not awaited, so Touching finishes before the 0.3 s return move completes
            // and Normal is set.
            EndTouch();

            Sequence CreateBiteSequence()
            {
                // The total duration is 0.4 + 2 + LutFIntakeRatio + 1.5 + 0.5 seconds. For
                // example, with a ratio of 1 the sequence lasts 5.4 s.
                Sequence sequence = DOTween.Sequence();
                _currentFishBody.animator.SetBool(FishAnimParameter.Move, false);

                // 스피드 점점 줄이기
                sequence.AppendCallback(() => _moveSpeed = 0);
                // Speed is tweened from 1 to 0 through SetSpeed, so the animator's MoveSpeed
                // follows each step.
                sequence.Append(DOTween.To(value => SetSpeed(value), 1f, 0f, 0.4f).SetEase(Ease.OutSine));

                // 포획 애니메이션 
                sequence.AppendCallback(() => { _currentFishBody.animator.SetBool(FishAnimParameter.Eat, true); });

                // 미끼 끝으로 이동
                sequence.Append(transform.DOMove(bait.HookPoint, 2f).SetEase(Ease.OutCubic));
                // 시간은 입질 비율
                sequence.AppendInterval(bait._baitData.LutFIntakeRatio);
                // The fish tilts to a random local angle between -10 and 10 degrees while it holds
                // the bait.
                sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, Random.Range(-10f, 10f)), 1.5f)
                    .SetEase(Ease.Linear));
                sequence.AppendCallback(() => { _currentFishBody.animator.SetBool(FishAnimParameter.Eat, false); });
                sequence.AppendInterval(0.5f);

                return sequence;
            }

            // Turns the transform to the given z angle over 1 s, then ramps speed from 0.15 to 0.4
            // over 0.4 s.
            Sequence Rotate(float angle)
            {
                // 미끼 미는 판정
                _currentFishBody.animator.SetBool("Eat", false);
                Sequence sequence = DOTween.Sequence();
                sequence.Append(transform.DORotate(new Vector3(0, 0, angle), 1f).SetEase(Ease.Linear));
                sequence.Append(DOTween.To(value => SetSpeed(value), 0.15f, 0.4f, 0.4f).SetEase(Ease.OutSine));
                return sequence;
            }

            // Clears the bait flag and the sequence reference, then sets State to Catch, which
            // runs RefreshState.
            void StopBait()
            {
                _isDetectingBait = false;
                _sequence = null;
                State = FishState.Catch;
            }

            void EndTouch()
            {
                // The state is reset only in OnComplete, so the fish stays out of Normal for the
                // 0.3 s return move.
                transform.DOLocalMove(_destination, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    _sequence = null;
                    _isDetectingBait = false;
                    State = FishState.Normal;
                });
            }
        }


        // 파이팅
        public async UniTask Fighting()
        {
        }

        // 낚임
        public async UniTask Catching()
        {
            // 입 히트
            _sequence = null;

            // Task.Delay waits one second of real time before the roll.
            await Task.Delay(TimeSpan.FromSeconds(1f));

            // The int overload of Random.Range returns 0 to 9, so the code continues only when it
            // returns 0, one time in ten.
            if (Random.Range(0, 10) > 0) return;
            // The hook roll is made before the water check and is passed on in the broadcast
            // below.
            bool hooked = ID.RollHook();
            if (fishingRod.IsInWater())
            {
                // Runs after the first camera shake finishes. It stops the fish, shakes and zooms
                // again, plays a success haptic, catches the bait and clears the Bite flag.
                void onTraumaComplete()
                {
                    Speed = 0;
                    CameraController.Instance.TimedShake();
                    CameraController.Instance.Zoom();
                    VibrationManager.Instance.ManualCoreHaptic(HapticPatternType.Success);
                    fishingRod.CatchBait();


                    _currentFishBody.animator.SetBool("Bite", false);
                }

                // Sends the hook result to listeners under event id 15 before the camera effects
                // start.
                EventCenter.Broadcast(15, hooked);
                CameraController.Instance.TimedShake(onComplete: onTraumaComplete); // 물고기에 입질 옴
                CameraController.Instance.Zoom(7f);
            }
        }


        // 도망
        public void RunAway()
        {
            // Clears Eat and sets Move so the animator swims again, then sets State to Normal.
            _currentFishBody.animator.SetBool("Eat", false);
            _currentFishBody.animator.SetBool("Move", true);
            State = FishState.Normal;
        }
        

        // 물고기 포획
        public virtual bool Catch(int amount)
        {
            _moveSpeed = _defaultMoveSpeed;

            // Entries are matched by Equals on the whole ID. Each First call below searches the
            // list again and writes into the stored entry.
            if (GameDataManager.Instance.FisingData.Any(a => a.fishID.Equals(ID)))
            {
                // Which flag is set depends on the state at the moment of the catch. A state
                // outside both pairs only updates the length and weight records.
                if ((State == FishState.Normal) ||
                    (State == FishState.DetectBait))
                {
                    GameDataManager.Instance.FisingData
                            .First<FishLog>(a => a.fishID.Equals(ID)).isCaught =
                        true;
                }

                if ((State == FishState.Catch) ||
                    (State == FishState.Fight))
                {
                    GameDataManager.Instance.FisingData
                            .First<FishLog>(a => a.fishID.Equals(ID)).hasCaughtAny =
                        true;
                }

                // The record is raised only when this fish is strictly longer. A tie leaves it
                // unchanged.
                if (GameDataManager.Instance.FisingData.First<FishLog>(a => a.fishID.Equals(ID)).maxLength <
                    ID.length)
                {
                    GameDataManager.Instance.FisingData.First<FishLog>(a => a.fishID.Equals(ID)).maxLength =
                        ID.length;
                }

                if (GameDataManager.Instance.FisingData.First<FishLog>(a => a.fishID.Equals(ID)).maxWeight <
                    ID.weight)
                {
                    GameDataManager.Instance.FisingData.First<FishLog>(a => a.fishID.Equals(ID)).maxWeight =
                        ID.weight;
                }
            }
            else
            {
                // A first catch creates the entry with both flags set, this fish's size as the
                // records, and the current time from MinigameService.
                GameDataManager.Instance.FisingData.Add(new FishLog
                {
                    fishID = ID,
                    isCaught = true,
                    hasCaughtAny = true,
                    maxLength = ID.length,
                    maxWeight = ID.weight,
                    dateTime = MinigameService._instance.Now()
                });
            }

            IsSwimming();
            // RunAway sets State back to Normal, so the fish keeps swimming after it is logged.
            RunAway();
            return true;
        }

        public void RefreshTimely()
        {
        }

        public void SetIdleAnimation()
        {
            _currentFishBody.animator.SetBool("Move", false);
            // MoveSpeed is 2.5 minus the current speed. For example, a speed of 1 gives 1.5.
            _currentFishBody.animator.SetFloat("MoveSpeed", 2.5f - _moveSpeed);
            // The size is normalized into [0, 1] between minSize and maxSize and subtracted from
            // 2. For example, with min 10, max 30 and size 20 the normalized value is 0.5, so
            // MoveSize is 1.5.
            _currentFishBody.animator.SetFloat("MoveSize", 2f - ((ID.size - ID.minSize) / (ID.maxSize - ID.minSize)));
        }


        /// <summary>
        /// Returns true while the bait flag is set, or while the state is none of Die, Escaped,
        /// Catch or Fight.
        /// </summary>
        public bool IsSwimming()
        {
            return _isDetectingBait || ((State != FishState.Die) && (State != FishState.Escaped) &&
                                        (State != FishState.Catch) && (State != FishState.Fight));
        }

        public void ResumeSwimming()
        {
            _currentFishBody.animator.SetBool("Eat", false);
            _currentFishBody.animator.SetBool("Move", true);

            State = FishState.Normal;
        }

        /// <summary>
        /// Needs a selected body, which Init(id, fishing) provides by calling this right after
        /// Init(id).
        /// </summary>
        public void StartSwimming()
        {
            _currentFishBody.animator.SetBool("Eat", false);
            _currentFishBody.animator.SetBool("Move", true);

            State = FishState.Normal;
        }

        // 움직임 체크 (목적지 대한 각도 계산)
        public void UpdateMovement()
        {
            // 이동
            if (State == FishState.Normal)
            {
                Vector2 localPosition = transform.localPosition;

                // Pushes the current speed into the animator every frame through the Speed setter.
                Speed = _moveSpeed;

                // 기존 이동구간 하나로 처리했을 때
                if (!_isInside)
                {
                    // Outside the area, the fish heads straight for the destination, and the
                    // position is clamped further down.
                    _moveDirection = GetDirection(transform.localPosition, _destination);
                }
                // 원격 영역에서 이동구간을 인식했을때
                else
                {
                    // 이동의 끝점 다시 계산
                    Vector3 localScale = transform.localScale;
                    // This is 0 rad when the fish faces right (positive x scale) and π rad when it
                    // faces left.
                    float fishLeftRight = ((localScale.x > 0) ? 0f : 180f) * Mathf.Deg2Rad; // 물고기가 보는 회전 축
                    Vector3 matrixY = new Vector3(
                        (_fishing._terrianRT.ToFishSpace(transform).x - localPosition.x) * Mathf.Cos(fishLeftRight),
                        (_fishing._terrianRT.ToFishSpace(transform).y - localPosition.y) * Mathf.Sin(fishLeftRight),
                        0);
                    // Facing right, a top-right corner 50 units ahead gives (50, 0) and a heading
                    // of (-1, 0). Facing left, cos π flips this to (-50, ~0) and a heading of (1,
                    // 0).
                    _moveDirection = -matrixY.normalized;
                    transform.localPosition = localPosition;
                }

                // The blend toward the destination is (90 + rank)/100 × a random value in [0,
                // _rotationSpeed] × deltaTime. For example, with rank 10, a random value of 1 and
                // deltaTime 0.02, t is 0.02. Vector3.Lerp clamps t to [0, 1].
                _moveDirection = Vector3.Lerp(_moveDirection, GetDirection(transform.localPosition, _destination),
                    (90f + (float)ID.rank) / 100f * UnityEngine.Random.Range(0f, _rotationSpeed) * Time.deltaTime);

                // 슬로모션에 의한 오류 수정
                if (Mathf.Approximately(_moveDirection.x, 0f))
                {
                    // Each axis that is nearly zero is nudged to 0.01, so neither component is
                    // ever exactly zero.
                    _moveDirection.x = 0.01f;
                }

                if (Mathf.Approximately(_moveDirection.y, 0f))
                {
                    _moveDirection.y = 0.01f;
                }

                float currentAngle = transform.localEulerAngles.z;
                // 57.29578 is the radians-to-degrees factor, so desireAngle is the heading in
                // degrees.
                float desireAngle = Mathf.Atan2(_moveDirection.y, _moveDirection.x) * 57.29578f;

                // 기존 이동구간 하나로 처리했을 때
                if (!_isInside)
                {
                    Bounds bounds = SwimArea().bounds;

                    // Each axis is clamped to the swim area's bounds, inset by 5 units on every
                    // side.
                    transform.localPosition = new Vector3(
                        Mathf.Clamp(localPosition.x + _moveDirection.normalized.x * _moveSpeed * Time.deltaTime,
                            bounds.min.x + 5f, bounds.max.x - 5f),
                        Mathf.Clamp(localPosition.y + _moveDirection.normalized.y * _moveSpeed * Time.deltaTime,
                            bounds.min.y + 5f, bounds.max.y - 5f),
                        0f);
                    // The lerp runs whenever the random product is above zero. Otherwise this
                    // frame keeps the current angle.
                    transform.localEulerAngles = new Vector3(0, 0,
                        0f < (90 + (float)ID.rank) / 100 * Random.Range(0f, 2f) * Time.deltaTime
                            ? Mathf.LerpAngle(currentAngle,
                                desireAngle, _rotationSpeed * Time.deltaTime)
                            : currentAngle);
                }
                // 원격 영역에서 이동구간을 인식했을때
                else
                {
                    // Inside the area the position is not clamped; only the terrain-edge check
                    // below limits it.
                    transform.localPosition = new Vector3(
                        localPosition.x + _moveDirection.normalized.x * _moveSpeed * Time.deltaTime,
                        localPosition.y + _moveDirection.normalized.y * _moveSpeed * Time.deltaTime,
                        0f);
                    transform.localEulerAngles = new Vector3(0, 0,
                        Mathf.LerpAngle(currentAngle,
                            desireAngle, _rotationSpeed * Time.deltaTime));
                }

                // The position is read again after the move so the edge checks use the new values.
                localPosition = transform.localPosition;
                Vector3 fishRightTop = _fishing._terrianRT.ToFishSpace(transform);
                Vector3 fishLeftDown = _fishing._terrianLB.ToFishSpace(transform);

                // A fish within 10 units of the right terrain edge, on either side, is placed
                // exactly 10 units inside it. For example, with the edge at 200, an x of 195 or
                // 205 becomes 190.
                if (Mathf.Abs(localPosition.x - fishRightTop.x) <= 10f)
                {
                    transform.localPosition = new Vector3(fishRightTop.x - 10f, localPosition.y,
                        0f);
                }

                // The same rule applies at the left edge, which pushes the fish to 10 units right
                // of it.
                if (Mathf.Abs(localPosition.x - fishLeftDown.x) <= 10f)
                {
                    transform.localPosition = new Vector3(fishLeftDown.x + 10f, localPosition.y,
                        0f);
                }
            }
        }


        /// <summary>
        /// Returns the raw offset, not normalized, with z forced to 0.
        /// </summary>
        public static Vector3 GetDirection(Vector3 from, Vector3 to)
        {
            return new Vector3(to.x - from.x, to.y - from.y, 0);
        }

        public void MoveToBait()
        {
        }
    }
}
