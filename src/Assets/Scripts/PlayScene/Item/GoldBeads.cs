/*
 * Fish entry for FishID.GoldBeads built on FishItem rather than VitalityFishItem, so it gets no
 * Use method from that class, and it gives a fixed description text instead of a lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class GoldBeads : FishItem
	{
		public override FishID FishID => FishID.GoldBeads;
		public override string Description => "お土産やプレゼントにするのも良いかも・・・。\nよく食料品の買い出しや換金をしてくれる。";
		public override string IconName => "IconFish10";
	}
}
