/*
 * Keeps the game at the CanvasScaler's reference aspect. Init caches the scaler and the target
 * aspect, then ApplyCameraRect shrinks the main camera's viewport to letterbox or pillarbox
 * mismatched screens on non-mobile devices.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia
{
    /// <summary>
    /// CanvasScalerの処理
    /// 出力解像度(TargetResolution)に対して縦横比の異なる解像度に出力された時
    /// UIコンテンツがはみ出ないように拡縮する機能を提供
    /// (WidthOrHeight==0f時は横幅を基準にUIを拡大縮小、どちらでもない場合は縦幅を基準にスケーリング)
    /// </summary>
    public class ResolutionManager : OdinSingleton<ResolutionManager>
    {
        // CanvasScaler参照
        [SerializeField] public CanvasScaler _mainCanvasScaler;
                         public float         _targetAspect;

        // 解像度取得
        public Vector2 TargetResolution => _mainCanvasScaler != null ? _mainCanvasScaler.referenceResolution : Vector2.up;

        // 縦横比取得
        public float TargetAspect => _targetAspect;

        // シーンサイズを取得
        public float ScreenScale => Mathf.Min((float) Screen.width / (float) Screen.height, TargetAspect);

        // 初期化時の現在解像度縦横比を取得
        public void Init()
        {
            _mainCanvasScaler = GetComponent<CanvasScaler>();
            // Must come after the scaler lookup. Without a scaler, TargetResolution is (0,1),
            // which gives an aspect of 0.
            _targetAspect     = TargetResolution.x / TargetResolution.y;
            ApplyCameraRect();
        }

        public void ApplyCameraRect()
        {
            float screenAspect = (float) Screen.width / (float) Screen.height;
            
            float ratio                      = screenAspect                            / TargetAspect;
            if (!DeviceDetector.IsIOS && !DeviceDetector.IsAndroid)
            {
                // Example: a 1920x1080 target (1.778) on a 2560x1080 screen (2.370) gives a ratio
                // of 1.333, so the viewport is 0.75 wide starting at x 0.125. A ratio below 1
                // narrows the height instead.
                if (ratio > 1f)
                    Camera.main.rect = new Rect(0.5f - 0.5f / ratio, 0, 1f / ratio, 1);
                else
                    Camera.main.rect = new Rect(0, 0.5f - 0.5f * ratio, 1, ratio);
            }
        }
    }
}
