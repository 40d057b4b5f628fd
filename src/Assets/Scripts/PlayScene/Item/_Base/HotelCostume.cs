/*
 * Fixed-text item marked as ItemType.KeyItem, with the base price of 0 and the IconOtherItem2
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class HotelCostume : ItemBase
	{
		public override string Name => "ホテルの制服";
		public override string Description => "ホテルスタッフの制服になる予定。";
		public override ItemType ItemType => ItemType.KeyItem;
		public override string IconName => "IconOtherItem2";
	}
}
