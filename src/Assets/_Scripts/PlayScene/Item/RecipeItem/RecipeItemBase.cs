/*
 * Base for recipe items: subclasses supply only CookID and an icon, while the sealed Name and
 * Description read IngredientInfoDb's cook info for that ID on every access.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public abstract class RecipeItemBase : ItemBase, IRecipeItem, IUseItem {
        /// <summary>
        /// The empty override means ItemBase's own Init logic does not run for recipe items.
        /// </summary>
        public override void Init(ItemID id) {
        }

        public sealed override string Name { get { return IngredientInfoDb.Instance.GetCookInfo(CookID).Name; } }
        public abstract ItemID CookID { get; }
        public sealed override string Description { get { return IngredientInfoDb.Instance.GetCookInfo(CookID).Description; } }
        public override ItemType ItemType { get => ItemType.IngredientItem; }

        /// <summary>
        /// Reports success without consuming anything; subclasses may override.
        /// </summary>
        public virtual bool Use() {
            return true;
        }
    }
} // End Namespace: Obmelia.PlayScene.Item
