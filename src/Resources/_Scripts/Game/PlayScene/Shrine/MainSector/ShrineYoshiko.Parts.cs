/*
 * Gives ShrineYoshiko her sprite and her spot data, which starts at the shrine, and passes her
 * interactable state to the sprite.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public partial class ShrineYoshiko
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public ShrineYoshikoDTO Data = new() { SpotID = SpotID.Shrine };

        public void SetInteractableColor(bool interactable) => _spriteRenderer.SetInteractableColor(interactable);
    }
}
