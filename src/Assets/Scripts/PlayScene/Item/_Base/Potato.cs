/*
 * Food ingredient with fixed name and description, priced at 7500 and shown with the
 * IconFoodItem20 icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Potato : ItemBase
	{
		public override string Name => "ジャガイモ";
		public override string Description => "ほのぼのとした味わい。";
		public override int Price => 7500;
		public override string IconName => "IconFoodItem20";
	}
}
