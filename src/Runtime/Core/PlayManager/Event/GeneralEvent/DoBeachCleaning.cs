/*
 * A general event that can be set only while the Shio-and-Mio couple event is still Before.
 * Playing it runs the base sequence and then shows one skippable line.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
	public class DoBeachCleaning : EventBase
	{
		public override bool CanSet =>
			WorldEventManager.IsHavingEvent(EventID.HeroineCoupleEvent_ShioAndMio) == EventStatus.Before;

		public override bool Activate()
		{
			return base.Activate();
		}

		public override bool Deactivate()
		{
			return base.Deactivate();
		}

		public override async UniTask Play(bool isGallery)
		{
			await base.Play(isGallery);

			// The isGallery flag is passed through to MessageBox as well.
			await MessageBox.SkipableWait("……ふう。シオはあまり、ビーチの掃除をしてなかったみたいね", isGallery);
		}
	}
}
