/*
 * Giftable item with a fixed name and description, priced at 500000, that adds 5 favor through
 * IGiftItem.IncreaseFavor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Necklace : ItemBase, IGiftItem
	{
		public override string Name => "不思議なネックレス";
		public override string Description => "キラキラしていて綺麗・・・。";
		public override int Price => 500000;
		public override string IconName => "IconOtherItem1";
		public int IncreaseFavor => 5;
	}
}
