/*
 * Bubble-style message window that hides itself on page clear unless its bubble should persist. On
 * update it reactivates, fires an appearance animation by type and moves the bubble board for
 * left-aligned text. Clear builds a key from the config's character label and bubble ID and keeps
 * the window when the UI manager has a bubble under that key; for the Custom type that bubble's
 * config number must also equal the ID. When it hides, it resets the layout width and re-enables
 * the size fitter so the next text lays out freely.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    /// <summary>
    /// Message window with appearance effect
    /// </summary>
    public class AdvUguiBubbleMessageWindow : AdvUguiMessageWindow
    {
        //吹き出しのタイプ
        [SerializeField]
        public BubbleMessageWindowType _messageWindowType = BubbleMessageWindowType.Custom;

        /// <summary>
        /// Re-enabled whenever the window is hidden, and on GrowUp, so the width follows the text.
        /// </summary>
        [SerializeField]
        public ContentSizeFitter _contentSizeFitter;

        [SerializeField]
        public LayoutElement _layoutElement;

        /// <summary>
        /// Receives the Dissolve and DisplayText triggers in UpdateCurrent.
        /// </summary>
        [SerializeField]
        public Animator _animator;

        /// <summary>
        /// タイプの取得
        /// </summary>
        public BubbleMessageWindowType MessageWindowType => _messageWindowType;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="windowManager">メッセージウィンドウ管理クラス</param>
        public override void OnInit(AdvMessageWindowManager windowManager)
        {
            // Subscribes Clear so that every page clear on the manager runs it, then continues
            // with the base initialization.
            windowManager.OnPageClear.AddListener(Clear);
            base.OnInit(windowManager);
        }

        /// <summary>
        /// メッセージ送り時の表示のクリア処理
        /// </summary>
        public override void Clear()
        {
            // Expects an AdvEngine on this same GameObject.
            AdvEngine engine = GetComponent<AdvEngine>();
            //UniqueID
            int uniqueId = engine.Config.BubbleMessageIdTextField.Number;
            //Charactor
            string characterLabel = engine.Config.CharacterLabelTextField.Text;
            // The key is label-ID; for example, label Hero with bubble ID 3 gives Hero-3.
            characterLabel = $"{characterLabel}-{uniqueId}";

            //User委任の場合
            if (_messageWindowType == BubbleMessageWindowType.Custom)
            {
                // The Custom type keeps the window only if a bubble exists under this key and its
                // manager's config number equals the current ID; otherwise it hides and returns
                // before the general check below.
                AdvUguiBubbleMessageWindow bubbleMessageWindow = engine.UiManager.GetBubbleMessageWindow(characterLabel);

                //エンジン内に該当するものがあるか
                //コマンドで決められている
                if (null != bubbleMessageWindow && uniqueId == bubbleMessageWindow._messageWindowManager.ConfigTextField.Number)
                {
                    //Do Nothing
                    return;
                }
                else
                {
                    //幅リセット
                    _layoutElement.preferredWidth = -1;
                    // A preferredWidth of -1 tells LayoutElement there is no preference, so the
                    // fitter sets the width again.
                    _contentSizeFitter.enabled = true;

                    //クリアするときは非アクティブにする
                    gameObject.SetActive(false);
                    return;
                }
            }

            //エンジン内に該当するものがあるか
            if (engine.UiManager.ContainsBubbleMessageWindowAt(characterLabel))
            {
                //Do Nothing
                return;
            }

            //幅リセット
            _layoutElement.preferredWidth = -1;
            _contentSizeFitter.enabled = true;

            //クリアするときは非アクティブにする
            gameObject.SetActive(false);

        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void UpdateCurrent()
        {
            // Reactivates a window that Clear may have hidden.
            gameObject.SetActive(true);

            switch (_messageWindowType)
            {
                case BubbleMessageWindowType.Custom:
                    //Custom
                    break;
                // Pins preferredWidth to the text's rendered width, then fires the Dissolve
                // trigger; the fitter is not re-enabled on this path.
                case BubbleMessageWindowType.Dissolve:
                    //フェードさせる

                    //テキスト幅を固定
                    _layoutElement.preferredWidth = _currentWindow.CurrentText.renderedWidth;

                    //Animatorを取得して再生させる
                    _animator.SetTrigger("Dissolve");

                    break;
                // Lets the fitter size the width while the DisplayText trigger plays.
                case BubbleMessageWindowType.GrowUp:
                    //上に伸びてくる

                    //上に伸びてくるから、幅は自動計算
                    _contentSizeFitter.enabled = true;
                    //Animatorを取得して再生させる
                    _animator.SetTrigger("DisplayText");

                    break;
                // Custom needs no animation; any other unlisted type only logs an error.
                default:
                    Debug.LogErrorFormat("MessageWindowType:{0} is no impliment", _messageWindowType);
                    break;
            }

            // Only checks that the alignment is one of the nine anchors; no branch here changes
            // anything.
            switch (_currentWindow.CurrentText.alignment)
            {
                case TextAnchor.UpperLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.LowerLeft:
                    //Don't need Change Pos

                    break;
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    break;
                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    break;
                default:
                    Debug.LogErrorFormat("Catgetory:{0} is no impliment", _currentWindow.CurrentText.alignment);
                    break;
            }

            //テキストの入ってる親の大きさ
            RectTransform canvasRectT = (RectTransform)_currentWindow.CurrentText.transform.parent;

            //テキストの入ってる親の大きさを幅・高さで取得
            float canvasRectTwidth = canvasRectT.rect.width;

            //吹き出し枠を取得
            RectTransform bubbleBoard = (RectTransform)_currentWindow.CurrentText.transform.parent.parent.GetChild(1);
            //吹き出して枠の幅・高さを取得
            float bubbleBoardwidth = bubbleBoard.rect.width;

            //AngleによるPos変更(仮計算付き
            switch (_currentWindow.CurrentText.alignment)
            {
                //左側の場合

                case TextAnchor.UpperLeft:
                // The board is the second child of the text's grandparent. For left alignments its
                // x becomes (board width − text area width) / 2 + 10 and y is unchanged; for
                // example, a 300-wide board and a 200-wide text area give x = 60.
                case TextAnchor.MiddleLeft:
                case TextAnchor.LowerLeft:
                    //TempPos + (テキスト幅・ボード幅 * 0.5)
                    bubbleBoard.anchoredPosition = new Vector2((bubbleBoardwidth - canvasRectTwidth) * 0.5f + 10, bubbleBoard.anchoredPosition.y);
                    break;
                // Center and right alignments leave the board where it is.
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    //Don't need Change Pos
                    break;
                //右側の場合

                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    //Don't need Change Pos
                    break;
                default:
                    Debug.LogErrorFormat("Catgetory:{0} is no impliment", _currentWindow.CurrentText.alignment);
                    break;
            }
        }
    }
}
