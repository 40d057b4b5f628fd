/*
 * A closable fisher-house window that keeps its tab controller and opens with the unchanged base
 * ClosableUI behaviour.
 */
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;
using GameDataEditor;
using Gpm.Ui;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class FisherHouseUI : ClosableUI
    {
        [SerializeField] public TabController _tabController;

        public override async UniTask OpenUI()
        {
            await base.OpenUI();
        }
    }
}
