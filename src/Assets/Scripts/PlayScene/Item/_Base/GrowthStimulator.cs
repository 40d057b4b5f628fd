/*
 * Plain item with a fixed name, description and icon, keeping the base price of 0 and the Normal
 * item type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class GrowthStimulator : ItemBase
	{
		public override string Name => "成長促進剤";
		public override string Description => "飼育してる魚に使うと、次の生成間隔が短くなる。";
		public override string IconName => "IconOtherItem4";
	}
}
