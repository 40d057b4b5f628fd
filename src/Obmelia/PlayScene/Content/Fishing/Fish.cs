/*
 * Holds the shared state and per-frame logic of every fish subclass: identity, the body being
 * shown, speed, and a state machine driven from Update. Init(id, fishing) must run before Update
 * reaches the Normal branch, because that branch reads the terrain corners from _fishing, and
 * StartSwimming needs a selected body. Assigning State always calls RefreshState, so every state
 * change here and in the movement half of the class goes through that hook. Each frame, Update
 * drains the food meter and flags the fish as dead when it runs out. On a timer it also picks a
 * random destination, and StartMove turns that destination into a direction.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Content.Fishing
{
    public abstract partial class Fish : MonoBehaviour, IFishObject, IInitializable<FishID, Fishing>, IShowable,
        ITimelyRefresh, IFish, IInitializable<FishID>
    {
        // FishBody
        [SerializeField] public FishBody _knownFishBody;
        /// <summary>
        /// The unknown body is chosen whenever State is anything but Normal at the moment
        /// SetFishBody runs.
        /// </summary>
        [SerializeField] public FishBody _unknownFishBody;

        /// <summary>
        /// UpdateMovement scales both the random steering blend and the angle lerp by this value.
        /// </summary>
        [Space] [SerializeField] public float _rotationSpeed;
        /// <summary>
        /// Init applies this speed and Catch restores it.
        /// </summary>
        [SerializeField] public float _defaultMoveSpeed;

        [Space] [SerializeField] public float _detectRange;
        [SerializeField] public float _detectAngle;

        public FishID _id;
        public Fishing _fishing;

        /// <summary>
        /// SetFishBody selects this body. Speed, Show and Hide use it without a null check, while
        /// SetSize and SetSpeed return early when it is null.
        /// </summary>
        public FishBody _currentFishBody;
        public abstract FishData FishData { get; }
        /// <summary>
        /// Switches UpdateMovement between clamping to the swim area and the inside steering. It
        /// also changes which condition lets hunger drain in Update.
        /// </summary>
        public bool _isInside; // 낚시터 범위안에 있음여부


        #region 이동 관련 프로퍼티

        public Vector2 _moveDirection; // 방향
        public Vector3 _destination; // 목적지

        public float _moveSpeed; // 움직이는속도
        public bool _isDetectingBait; // 현재 감지된 미끼가 있는지

        #endregion

        /// <summary>
        /// Update's Normal branch compares this with Time.time and picks a new destination once the
        /// clock passes it.
        /// </summary>
        public float _nextMoveTime; // 다음 이동 실행 시간

        /// <summary>
        /// Touching replaces and kills this sequence, and StopBait, EndTouch and Catching set it
        /// back to null.
        /// </summary>
        public Sequence _sequence;
        public float _waitTime;
        public FishState _state;

        /// <summary>
        /// The ref return makes writes such as ID.fm -= x in Update land in _id itself, even if
        /// FishID is a value type.
        /// </summary>
        public ref FishID ID => ref _id;

        public Transform Transform => transform;

        /// <summary>
        /// Unlike SetSpeed, the setter has no null check, so it may only be used after a body has
        /// been selected.
        /// </summary>
        public float Speed
        {
            get => _moveSpeed;
            set
            {
                // 속도 확인
                _currentFishBody.animator.SetFloat("MoveSpeed", value);
                _moveSpeed = value;
            }
        }

        // 물고기 상태값
        public FishState State
        {
            get => _state;
            // Every assignment calls RefreshState, even when the value does not change.
            set
            {
                _state = value;
                RefreshState();
            }
        }

        /// <summary>
        /// Sets gravity to zero so the Rigidbody2D does not pull the fish down, then resets its
        /// identity, state, destination, bait flag and rotation. It does not set _fishing.
        /// </summary>
        public void Init(FishID id)
        {
            Rigidbody2D rigidbody = GetComponent<Rigidbody2D>();
            rigidbody.gravityScale = 0;

            ID = id;

            SetKnownState(id.isKnown);

            // 초기값 설정
            _destination = Vector3.zero;
            _isDetectingBait = false;

            transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// _fishing is stored before Init so that Update can read the terrain corners. SetSpeed
        /// runs after StartSwimming and does nothing if no body has been selected yet.
        /// </summary>
        public void Init(FishID id, Fishing fishing)
        {
            _fishing = fishing;
            Init(id);
            StartSwimming();
            SetSpeed(_defaultMoveSpeed);
        }


        // 크기 설정 
        public void SetSize(float size)
        {
            // 크기확인
            if (_currentFishBody == null) return;
            _currentFishBody.animator.SetFloat("MoveSize", size);
        }

        // 이동속도 설정
        public void SetSpeed(float speed)
        {
            // 속도 확인
            if (_currentFishBody == null) return;

            _currentFishBody.animator.SetFloat("MoveSpeed", speed);
            _moveSpeed = speed;
        }

        /// <summary>
        /// Picks a wait time in the range [4, 6), zeroes the rotation, and sets State to Normal for
        /// a known fish or Unknown otherwise. That assignment goes through RefreshState.
        /// </summary>
        public void SetKnownState(bool isKnown)
        {
            _waitTime = Random.Range(4f, 6f);
            transform.localEulerAngles = Vector3.zero;
            State = isKnown ? FishState.Normal : FishState.Unknown;
        }

        // 표시
        public void Show()
        {
            _currentFishBody.Activate();
            SetSize(ID.size);
        }

        /// <summary>
        /// Deactivates both bodies and then picks one from the current State, so State must already
        /// be set. Nothing is activated here; Show does that.
        /// </summary>
        public void SetFishBody()
        {
            _knownFishBody.Deactivate();
            _unknownFishBody.Deactivate();
            _currentFishBody = State == FishState.Normal ? _knownFishBody : _unknownFishBody;
        }

        // 숨기기
        public void Hide()
        {
            _currentFishBody.Deactivate();
        }

        // 업데이트
        public void Update()
        {
            // A caught fish is frozen: its hunger does not drain and no state branch runs.
            if (State == FishState.Caught) return;

            // Inside the area, hunger drains only for known fish. Outside, it drains unless the
            // fish has escaped. A fish flagged as dead never drains.
            if ((_isInside ? ID.isKnown : State != FishState.Escaped) &&
                !ID.isDie)
            {
                //허기 비율 -> 2시간 안에 배고프기0
                ID.fm -= Time.deltaTime / (3600 * 2);
                // fm falls by Time.deltaTime/7200 each frame, which is one unit every two hours.
                // For example, with maxFm 2 and fm 2, after one hour fm is 1.5 and
                // hungerPercentage is 0.75.
                ID.hungerPercentage = ID.fm / ID.maxFm;

                // This only sets the flag and does not change State. The !ID.isDie check stops the
                // drain on later frames.
                if (ID.hungerPercentage <= 0) ID.isDie = true;
            }

            switch (State)
            {
                case FishState.Normal:
                    // 이동
                    if (Time.time >= _nextMoveTime)
                    {
                        // The int overload of Random.Range excludes its maximum, so the next move
                        // comes 2 or 3 seconds later.
                        _nextMoveTime = Time.time + UnityEngine
                            .Random.Range(2, 4);
                        Vector2 localPosition = transform.localPosition;
                        // Both terrain corners are converted into the fish's local space to form
                        // the rectangle the destination is drawn from.
                        Vector3 rightTop = _fishing._terrianRT.ToFishSpace(transform);
                        Vector3 leftBottom = _fishing._terrianLB.ToFishSpace(transform);
                        // 이동 할 수 있는 구역에서 랜덤 위치를 결정
                        _destination = new Vector3(
                            UnityEngine.Random.Range(leftBottom.x - localPosition.x, rightTop.x - localPosition.x),
                            UnityEngine.Random.Range(leftBottom.y - localPosition.y, rightTop.y - localPosition.y),
                            0);
                        // The offsets are measured from the current position, so adding it back
                        // keeps the destination inside the rectangle. For example, with corners at
                        // x -100 and 100 and the fish at x 20, the offset range is [-120, 80] and
                        // the destination x falls in [-100, 100].
                        _destination += transform.localPosition;

                        // StartMove re-aims _moveDirection at the new destination and re-asserts
                        // the Normal state.
                        StartMove();
                    }

                    break;

                case FishState.DetectBait:
                    // bait 감지
                    break;

                case FishState.BeingBaited:
                    // 미끼 먹는 애니메이션
                    break;

                case FishState.Fighting:
                case FishState.Escaped:
                    break;

                case FishState.Die:
                    // Destroys the whole GameObject, so this fish gets no more Update calls.
                    Destroy(gameObject);
                    break;
            }
        }

        // 이동 시작
        public void StartMove()
        {
            // GetDirection returns an unnormalized offset, and assigning it to a Vector2 drops z.
            _moveDirection =
                GetDirection(transform.localPosition, _destination);
            // Reassigning Normal runs RefreshState again, even if the fish is already in Normal.
            State = FishState.Normal;
        }

        // 이동 멈추기
        public void StopMove()
        {
            State = FishState.Idle;
        }

        // 미끼 감지
        public void StartDetectBait()
        {
            // While this flag is set, IsSwimming returns true whatever the state.
            _isDetectingBait = true;
        }

        // 미끼 감지 멈추기
        public void StopDetectBait()
        {
            _isDetectingBait = false;
        }
    }
}
