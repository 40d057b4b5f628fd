/*
 * Runs the hotel elevator panel: a floor list slides in from above, a sector is picked, an arrow
 * moves to that sector's item and the camera then switches there. Init and SetSectorName fill
 * labels from a SectorID-to-name map. OpenUI and CloseUI run slide and fade animations in the
 * shared _sequence. SelectSector chains a bell, the close slide, the arrow move and the camera
 * switch, and changes world save data only for a move to the lobby from another sector.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Hotel;
using UnityEngine;
using Obmelia.PlayScene.SaveDatas;

namespace Obmelia.PlayScene
{
    public partial class HotelElevatorSelectUI : ClosableUI, IInitializable<Dictionary<SectorID, string>>
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public RectTransform _contentRectTransform;

        [Space]
        [SerializeField] public GameObject _arrow;
        [SerializeField] public SerializedDictionary<SectorID, HotelElevatorArrowSectorItem> _arrowSectorItems;
        [SerializeField] public SerializedDictionary<SectorID, HotelElevatorListSectorItem> _listSectorItems;

        [Space]
        [SerializeField] public AudioClip _bellAudioClip;
        [SerializeField] public AudioClip _openAudioClip;

        public Sequence _sequence;
        /// <summary>
        /// Created paused by OpenUI and paused again by SelectSector, which therefore needs OpenUI
        /// to have run first.
        /// </summary>
        public Sequence _arrowSequence;

        /// <summary>
        /// Setting uses the camera controller's instant switch, not an animated one.
        /// </summary>
        public SectorID CurrentSector
        {
            get => CameraController.Instance.CurrentSector;
            set => CameraController.Instance.SwitchSectorInstant(value);
        }

        public void Init(Dictionary<SectorID, string> floors)
        {
            _canvasGroup.alpha = 0f;

            // Parks the content above its rest position by its own height plus 160; for example, a
            // 600-unit-tall list sits at y 760.
            _contentRectTransform.localPosition = new Vector2(0f, _contentRectTransform.sizeDelta.y + 160);

            SetSectorName(floors);
        }

        public void SetSectorName(Dictionary<SectorID, string> sectorNames)
        {
            // The name map must hold every key of both item maps, or the Dictionary indexer throws
            // KeyNotFoundException.
            _arrowSectorItems.ForEach(x => { x.Value._floorText.text = sectorNames[x.Key]; });
            _listSectorItems.ForEach(x => { x.Value._nameText.text = sectorNames[x.Key]; });
        }

        /// <summary>
        /// Lobby gets a -90 degree Z rotation and every other sector +90; GetArrowScale pairs this
        /// by flipping Lobby on Y.
        /// </summary>
        public Vector3 GetArrowAngle(SectorID sectorID)
        {
            if (sectorID == SectorID.Lobby)
            {
                return new Vector3(0f, 0f, -90f);
            }
            
            return new Vector3(0f, 0f, 90f);
        }
        
        public Vector3 GetArrowScale(SectorID sectorID)
        {
            if (sectorID == SectorID.Lobby)
            {
                return new Vector3(1f, -1f, 1f);
            }
            
            return new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Awaits the bell jingle and then about 1.4 seconds of animation: a 0.15s close slide, a
        /// 0.5s gap, and 0.75s of arrow squash, move and regrow. A 300 ms pause and the camera
        /// switch follow.
        /// </summary>
        public async void SelectSector(SectorID sectorID)
        {
            var playDataManager = PlayDataManager.Instance;

            var mainSequence = DOTween.Sequence();

            var closeSequence = DOTween.Sequence();
            var contentOriginalPosition = _contentRectTransform.anchoredPosition;
            closeSequence.Append(_contentRectTransform.DOAnchorPosY(_contentRectTransform.sizeDelta.y + 160, 0.15f)
                .SetEase(Ease.InCubic));

            var switchSequence = DOTween.Sequence();
            // The arrow flattens to zero height before it moves, and its intro tween is paused so
            // it cannot shift the arrow meanwhile.
            switchSequence.Join(_arrow.transform.DOScaleY(0f, 0.15f));
            _arrowSequence.Pause();
            switchSequence.AppendInterval(0.3f);
            switchSequence.AppendCallback(() =>
            {
                var originalPosition = _arrow.transform.position;
                float yValue = originalPosition.y;
                _arrow.transform.position = _arrowSectorItems[sectorID].transform.position;
                // Only X follows the chosen item; the arrow keeps its current Y.
                _arrow.transform.position = new Vector3(_arrow.transform.position.x, yValue);
                _arrow.transform.localEulerAngles = GetArrowAngle(sectorID);
                _arrow.transform.localScale = GetArrowScale(sectorID);
            });
            switchSequence.AppendInterval(0.2f);
            switchSequence.Append(_arrow.transform.DOScaleY(1f, 0.1f));

            await JingleManager.ForcePlay(_bellAudioClip);
            await mainSequence
                .Join(closeSequence)
                .AppendInterval(0.5f)
                .Append(switchSequence)
                .AsyncWaitForCompletion();
            await UniTask.Delay(300);

            // Read before the camera switch so the check below compares against the sector the
            // world was in before this selection.
            var currentSector = playDataManager.World.Sector;
            SetIsLocked(false);
            Lock();
            await CameraController.Instance.SwitchSectorWithOutLineUI(sectorID);
            // World data changes only when the camera ended in the lobby, the lobby was the target
            // and the world had been elsewhere. In that case its sector becomes Lobby, the next
            // fade is skipped and a sector move is flagged.
            if (CameraController.Instance.CurrentSector == SectorID.Lobby
                && sectorID == SectorID.Lobby
                && currentSector != SectorID.Lobby)
            {
                playDataManager.World.Sector = SectorID.Lobby;

                playDataManager.World.SkipNextFade = true;
                playDataManager.World.IsNextSectorMove = true;
            }
            
            _contentRectTransform.anchoredPosition = contentOriginalPosition;

            SetIsLocked(true);
        }

        /// <summary>
        /// Rotation and scale come from the camera's sector, while the arrow's position comes from
        /// the sector in world save data.
        /// </summary>
        public override async UniTask OpenUI()
        {
            _arrow.transform.localEulerAngles = GetArrowAngle(CameraController.Instance.CurrentSector);
            _arrow.transform.localScale = GetArrowScale(CameraController.Instance.CurrentSector);
            
            var playDataManager = PlayDataManager.Instance;

            float yValue = _arrow.transform.position.y;
            _arrow.transform.position = _arrowSectorItems[playDataManager.World.Sector].transform.position;
            _arrow.transform.position = new Vector3(_arrow.transform.position.x, yValue);

            yValue = _arrowSectorItems[playDataManager.World.Sector].transform.position.y;
            // Starts the arrow 190 units below its item. The paused tween moves it by yValue,
            // because SetRelative makes the end value an offset from the start.
            _arrow.transform.position = new Vector3(_arrow.transform.position.x, yValue - 190f);

            _arrowSequence = DOTween.Sequence();
            _arrowSequence.Append(_arrow.transform.DOMoveY(yValue, 0.5f).SetRelative()
                .SetEase(Ease.OutCubic));
            _arrowSequence.Pause();

            _canvasGroup.alpha = 0f;

            _contentRectTransform.localPosition = new Vector2(0f, _contentRectTransform.sizeDelta.y + 160);

            var originalPosition = _contentRectTransform.anchoredPosition;

            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            _sequence.Join(_canvasGroup.DOFade(1f, 0.2f));
            _sequence.Join(_contentRectTransform.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutExpo));
            _sequence.OnKill(() =>
            {
                // Runs on kill, including DOTween's default auto-kill at completion, and leaves
                // the content at y 0 even when an open is cut short.
                _contentRectTransform.anchoredPosition = new Vector2(originalPosition.x, 0f);
            });

            // Not awaited, so the open sound plays alongside the slide.
            JingleManager.ForcePlay(_openAudioClip);
            await _sequence.AsyncWaitForCompletion();
        }

        public override async UniTask CloseUI()
        {
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            var originalPosition = _contentRectTransform.anchoredPosition;
            // Append then Join start the 0.15s slide and 0.2s fade together, so closing takes 0.2
            // seconds.
            _sequence.Append(_contentRectTransform.DOAnchorPosY(_contentRectTransform.sizeDelta.y + 160, 0.15f)
                .SetEase(Ease.InCubic));
            _sequence.Join(_canvasGroup.DOFade(0f, 0.2f));
            _sequence.OnKill(() =>
            {
                // Fires on completion or kill and puts the content back where it stood before
                // closing; after a full close the panel is still transparent.
                _contentRectTransform.anchoredPosition = originalPosition;
            });
            
            await _sequence.AsyncWaitForCompletion();
        }

        public override void OnCloseRequest()
        {
            Close();
        }
    }
}
