/*
 * Shows one skill tree tab: it reads each slot's learned state and cooldown from the global user
 * data, and decides whether a slot can be learned from parent links, gold, cooldown and a
 * learned-count threshold. Init stores the SkillUI and must run before Refresh, which uses it to
 * find this tree's tab. Both size the progress slider from the learned count. Only one slot is
 * selected at a time, tracked in _selectSlot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// One directed edge of the tree: the child counts as linked-learned once any of its parents is
    /// learned.
    /// </summary>
    [Serializable]
    public struct SkillSlotLinkData
    {
        public SkillSlot ParentSlot;
        public SkillSlot ChildSlot;

        public SkillSlotLinkData(SkillSlot parentSlot, SkillSlot childSlot)
        {
            ParentSlot = parentSlot;
            ChildSlot = childSlot;
        }
    }

    public partial class SkillTree : MonoBehaviour, IInitializable<SkillUI, SkillTabID>, IPlayDataApply
    {
        [SerializeField] public SerializedDictionary<SkillID, SkillSlot> _skillSlots;

        [Tooltip("Parent - Child")]
        [SerializeField] public List<SkillSlotLinkData> _links;

        [Space]
        [SerializeField] public int _nextLevelOpenCount;

        [SerializeField] public SkillTreeSlider _skillTreeSlider;

        public SkillUI _skillUI;
        public SkillSlot _selectSlot;

        public int LearnSkillCount
        {
            get { return _skillSlots.Sum(pair => GameDataManager.UserData.Skills[pair.Key].Learned ? 1 : 0); }
        }
        
        public bool CanOpen
        {
            // Example: threshold 3 with 2 learned slots gives false.
            get { return LearnSkillCount >= _nextLevelOpenCount; }
        }
        
        #region Public Methods

        public void Init(SkillUI skillUI, SkillTabID skillTabID)
        {
            _skillUI = skillUI;
            foreach (var valuePair in _skillSlots)
            {
                valuePair.Value.Init(this, valuePair.Key);
            }
            
            var title = _skillUI._skillTreePanel._skillTabs[skillTabID]._text;
            title.alignment = TextAnchor.UpperLeft;
            // The slider maximum is the learned count rounded up to a multiple of five: 7 learned
            // gives ceil(1.4)=2, so 10; 0 learned gives 0.
            _skillTreeSlider.Init((int)Mathf.Ceil(LearnSkillCount / 5f) * 5);
            _skillTreeSlider.SetValue(LearnSkillCount);
        }
        
        public void ApplyPlayData()
        {
        }

        public bool IsLinkedSlotLearned(SkillSlot skillSlot)
        {
            var skillDatas = GameDataManager.UserData.Skills;
            // A slot that is no link's child gets false, because Any on an empty list is false.
            return _links.FindAll(tuple => tuple.ChildSlot == skillSlot)
                .Any(tuple => skillDatas[tuple.ParentSlot.SkillID].Learned);
        }
        
        public bool CanLearn(SkillSlot skillSlot)
        {
            var gold = GameDataManager.UserData.Gold;
            var skillDatas = GameDataManager.UserData.Skills;
            // Counts unlearned slots, so once every slot is learned nothing here can be learned.
            var slotCount = _skillSlots.Sum(slot => skillDatas[slot.Key].Learned == false ? 1 : 0);
            var coolDownMask = skillDatas[skillSlot.SkillID].Cooldown > 0;
            var needGold = SkillDataLoader.Data.ID2Data[skillSlot.SkillID].NeedPrice;
            return skillSlot.IsLinkedSlotLearn && coolDownMask == false && needGold <= gold && slotCount > 0 && CanOpen;
        }
        
        public void SelectSlot(SkillSlot skillSlot)
        {
            // The previous slot is unselected first; on the first call it is null and skipped.
            _selectSlot?.Unselect();
            _selectSlot = skillSlot;
            _selectSlot.Select();
        }
        
        public void Refresh()
        {
            // Needs Skill1 as a key in _skillSlots.
            SelectSlot(_skillSlots[SkillID.Skill1]);
            foreach (var slot in _skillSlots.Values)
            {
                slot.Refresh();
            }

            // Finds this tree's tab key by searching for this instance; First throws if this tree
            // is not registered there.
            var title = _skillUI._skillTreePanel._skillTabs[_skillUI._skillTreePanel._skillTrees.First(pair => pair.Value == this).Key]._text;
            title.alignment = TextAnchor.UpperLeft;
            _skillTreeSlider.Init((int)Mathf.Ceil(LearnSkillCount / 5f) * 5);
            _skillTreeSlider.SetValue(LearnSkillCount);
        }
        
        public void OnDisable()
        {
            _selectSlot?.Unselect();
        }

        #endregion

        #region Private Methods

        #endregion
    }
}
