/*
 * Recipe item whose cooked result is ItemID.ClamChowder, shown with the IconFoodItem21 icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class ClamChowderRecipe : RecipeItemBase
	{
		public override string IconName => "IconFoodItem21";
		public override ItemID CookID => ItemID.ClamChowder;
	}
}
