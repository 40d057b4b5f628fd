/*
 * Drives one tab in the mission window. Init(MissionTabData) stores the mission ID and icon, and
 * Init(MissionUI) must come after it, because it reads that ID to name the GameObject and to wire
 * the button. Select and Unselect only toggle the selection image, and UpdateBG picks the
 * background sprite from the mission's runtime state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public struct MissionTabData
    {
        public Sprite    TabIcon;
        public MissionID MissionID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MissionTabData(Sprite tabIcon, MissionID missionID)
        {
            TabIcon   = tabIcon;
            MissionID = missionID;
        }
    }

    public class MissionTabItem : MonoBehaviour, IInitializable<MissionUI>, IInitializable<MissionTabData>
    {
        [SerializeField] public Button _button;
        [SerializeField] public Image  _selectImage;
        [SerializeField] public Image  _bgImage;
        [SerializeField] public Image  _iconImage;
        [SerializeField] public Image  _badgeImage;

        [SerializeField, Space]
        public Sprite _normalBGSprite;
        [SerializeField] public Sprite _heroineBGSprite;

        public MissionUI _missionUI;

        public MissionTabData _data;

        /// <summary>
        /// UIManager is looked up once, above the owning MissionUI's canvas group. The click
        /// handler reads _data when the click happens, so a later Init(MissionTabData) changes
        /// which mission it opens. Each call adds another listener.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(MissionUI missionUI)
        {
            _missionUI = missionUI;
            name       = $"{DataManager.Mission.TableDict[_data.MissionID].name}Tab";

            var uimanager = _missionUI._canvasGroup.GetComponentInParent<UIManager>();
            _button.onClick.AddListener(() =>
            {
                SoundManager.Play(SoundManager.FindClip("FrameSelect"));
                uimanager.OpenMissionContentUI(_data.MissionID);
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(MissionTabData data)
        {
            _data = data;

            _iconImage.sprite = data.TabIcon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Select()
        {
            _selectImage.gameObject.SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unselect()
        {
            _selectImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Standard missions always get the normal background. Any other mission gets the heroine
        /// background only in the Clear or Rewarded state, and the normal one otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBG()
        {
            MissionDTO dto = DataManager.Mission.Data[_data.MissionID];
            MissionState state = dto.State;

            bool isNormal = MissionUtils.IsStandardMission(dto);
            if(isNormal)
            {
                _bgImage.sprite = _normalBGSprite;
                return;
            }

            if(state is MissionState.Clear or MissionState.Rewarded)
                _bgImage.sprite = _heroineBGSprite;
            else
                _bgImage.sprite = _normalBGSprite;
        }
    }
}
