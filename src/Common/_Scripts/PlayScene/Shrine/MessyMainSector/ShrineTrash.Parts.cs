/*
 * Gives a shrine trash piece its renderer, a spot record set to the shrine by default, and a tint
 * for whether it can be clicked.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MessyMainSector
{
    public partial class ShrineTrash
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public NpcSpotData Data = new() { SpotID = SpotID.Shrine };

        public void SetInteractableColor(bool interactable) => _spriteRenderer.SetInteractableColor(interactable);
    }
}
