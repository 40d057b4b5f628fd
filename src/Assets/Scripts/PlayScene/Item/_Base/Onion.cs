/*
 * Food ingredient with fixed name and description, priced at 8000 and shown with the
 * IconFoodItem19 icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Onion : ItemBase
	{
		public override string Name => "玉ねぎ";
		public override string Description => "豪快に調理しよう。";
		public override int Price => 8000;
		public override string IconName => "IconFoodItem19";
	}
}
