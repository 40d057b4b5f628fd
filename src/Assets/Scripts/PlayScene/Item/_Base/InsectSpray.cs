/*
 * Fixed-text item marked as ItemType.KeyItem instead of the Normal default, with the base price of
 * 0 and the IconOtherItem5 icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class InsectSpray : ItemBase
	{
		public override string Name => "殺虫剤";
		public override string Description => "貝や海藻を飼育してる水槽に使用すると、虫がいなくなる。";
		public override ItemType ItemType => ItemType.KeyItem;
		public override string IconName => "IconOtherItem5";
	}
}
