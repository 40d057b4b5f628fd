/*
 * Exposes an Inspector-set id that decides which old woman talks.
 */
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class FarmOldWoman
    {
        [SerializeField] public int _id;

        public int ID => _id;
    }
}
