
/*
 * Abstract root of the items here: subclasses must supply Name and Description and may override
 * Price (0), ItemType (Normal), IconName and BadgeName (both empty by default).
 */
namespace Obmelia.PlayScene.Item
{
	public abstract partial class ItemBase : IItem, IInitializable<ItemID>
	{
		public ItemID _id;
		public abstract string Name { get; }
		public abstract string Description { get; }
		public virtual int Price => 0;
		public virtual ItemType ItemType => ItemType.Normal;
		public virtual string IconName => string.Empty;
		public virtual string BadgeName => string.Empty;

		/// <summary>
		/// Only stores the given ID; until Init is called, _id holds the enum's default value.
		/// </summary>
		public virtual void Init(ItemID id)
		{
			_id = id;
		}
	}
}
