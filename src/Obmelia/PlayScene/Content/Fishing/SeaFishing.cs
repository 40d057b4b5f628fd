/*
 * Wraps the base fishing content with novel scenes: two scenarios play before the base start runs,
 * and one before the base end.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Spine.Unity;
using System;
using Spine;

namespace Obmelia.PlayScene.Content.Fishing
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class SeaFishing : Fishing
    {
        /// <summary>
        /// Being async void, callers cannot await this; base.StartContent runs only once playback
        /// completes.
        /// </summary>
        async public override void StartContent()
        {
            await NovelPlayer.I.PlayAsync(scenarioNames: new string[] { "话梅某天6(3)", "话梅某天7" });

            base.StartContent();
        }
        async public override void EndContent()
        {
            await NovelPlayer.I.PlayAsync(scenarioNames: new string[] { "话梅某天6(3)" });

            base.EndContent();
        }
    }
}
