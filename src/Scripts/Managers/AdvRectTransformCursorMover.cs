/*
 * Shifts a RectTransform against the cursor so that enlarged UI content pans as the pointer moves.
 * OnEnable reads the target resolution once. Update recalculates only when _cursorPosition, which
 * is written from outside, has changed since the previous frame. It then offsets the cursor on
 * each axis according to the boundary RectTransform, converts it to a target local position and
 * eases toward that position.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia
{ 
    // カーソル移動に合わせて UI カメラを移動させる
    public class AdvRectTransformCursorMover : MonoBehaviour
    {
        [SerializeField] public RectTransform _rectTransform; // 対象の RectTransform
        [SerializeField] public RectTransform _boundaryRectTransform; // 境界の情報
        [SerializeField] public float _maxScale = 1; // 最大拡縮率
        [SerializeField] public float _smoothness = 1f; // Lerp滑らかRectTransform

        public Vector2 _maxMoveDistance; // RectTransform を動かす最大の範囲
        public Vector2 _prevCursorPosition; // 1フレーム前のカーソル位置
        public Vector2 _cursorPosition; // カーソルのスクリーン座標系での位置
        public Vector2 _centerPos; //画面の中央のスクリーン座標系での位置

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void OnEnable()
        {
            // Both values are fixed at enable time, so they reflect the target resolution as it
            // was when the component was last enabled.
            _maxMoveDistance = _maxScale * ResolutionManager.Instance.TargetResolution / 2f;
            _centerPos = ResolutionManager.Instance.TargetResolution / 2f;
        }
        
        // RectTransform の移動
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
            if (_rectTransform == null)
                return;

            // 前フレームと座標を比較し、変更されてなければ処理を行わない
            if (_prevCursorPosition == _cursorPosition)
            {
                return;
            }
            _prevCursorPosition = _cursorPosition;
            

            // ウインドウサイズ
            float halfX = (ResolutionManager.Instance.TargetResolution.x / 2f);
            float halfY = (ResolutionManager.Instance.TargetResolution.y / 2f);

            // Lerp　する値を決める
            Vector2 localPosition = default;
            // Each switch handles only its own axis, so a yPlus result takes the default branch
            // here and an xPlus result takes the default branch below. xPlus leaves x as is, xNone
            // also subtracts half the screen width, and any other result subtracts only half the
            // target width.
            switch (_boundaryRectTransform.Boundary())
            {
                case Boundary.xPlus:
                    break;
                case Boundary.xNone:
                    _cursorPosition.x =  _cursorPosition.x  - halfX - Screen.width * 0.5f ;
                    break;
                default:
                    _cursorPosition.x -= halfX;
                    break;
            }
            switch (_boundaryRectTransform.Boundary())
            {
                case Boundary.yPlus:
                    break;
                case Boundary.yNone:
                    _cursorPosition.y =  _cursorPosition.y  - halfY - Screen.height * 0.5f ;
                    break;
                default:
                    _cursorPosition.y -= halfY;
                    break;
            }
            
            // Example with a 1920-wide target and _maxScale 1.2: an offset cursor x of 0 gives
            // (0.5 - 0) * 0.2 * 1920 = 192. With _maxScale 1 the factor is 0, so the target stays
            // at 0.
            localPosition.x = (0.5f - _cursorPosition.x  / ResolutionManager.Instance.TargetResolution.x) * (_maxScale - 1f) * ResolutionManager.Instance.TargetResolution.x;
            localPosition.y = (0.5f - _cursorPosition.y  / ResolutionManager.Instance.TargetResolution.y) * (_maxScale - 1f)  * ResolutionManager.Instance.TargetResolution.y;;

            // RectTransform を徐々に移動させる
            _rectTransform.localPosition = Vector3.Lerp(_rectTransform.localPosition, (Vector3)localPosition, _smoothness);
        }
    };
}
