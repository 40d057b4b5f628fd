/*
 * Defines an item with one fixed string for both name and description; Price is not overridden, so
 * ItemBase supplies it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SoySauce : ItemBase {
        public override string Name { get => "醤油"; }
        public override string Description { get => "醤油"; }
        public override string IconName { get => IconNames.SoySauce; }
    }
} // End Namespace: Obmelia.PlayScene.Item
