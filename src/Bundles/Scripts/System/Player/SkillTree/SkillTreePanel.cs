/*
 * Ties the skill tabs and skill trees together, each stored in a dictionary keyed by SkillTabID.
 * It passes Init, play data, localization and refresh calls down to every tree or tab, and it is
 * also the place trees look up their own tab label.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SkillTreePanel : MonoBehaviour, IInitializable<SkillUI>, IPlayDataApply, ILocalizable
    {
        [SerializeField] public SerializedDictionary<SkillTabID, SkillTab> _skillTabs;
        [SerializeField] public SerializedDictionary<SkillTabID, SkillTree> _skillTrees;

        public void Init(SkillUI skillUI)
        {
            // Each tree is deactivated before its Init, so a newly set up panel shows no tree
            // until one is activated elsewhere.
            foreach (var valuePair in _skillTrees)
            {
                valuePair.Value.gameObject.SetActive(false);
                valuePair.Value.Init(skillUI, valuePair.Key);
            }

            foreach (var tabPair in _skillTabs)
            {
                tabPair.Value.Init(skillUI, tabPair.Key);
            }
        }

        public void ApplyPlayData()
        {
            foreach (var tree in _skillTrees.Values)
            {
                tree.ApplyPlayData();
            }
        }
        
        public async UniTask ApplyLocalizeData()
        {
            // Tabs are localized one after another; each is awaited before the next starts.
            foreach (var skillTab in _skillTabs.Values)
            {
                await skillTab.ApplyLocalizeData();
            }
        }
        
        public void Refresh()
        {
            foreach (var valuePair in _skillTrees)
            {
                valuePair.Value.Refresh();
                // Requires a tab for every tree key; a tree ID with no matching tab fails at this
                // lookup.
                var title = _skillTabs[valuePair.Key]._text;
                title.alignment = TextAnchor.UpperLeft;
            }
        }
    }
}
