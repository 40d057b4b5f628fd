using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A heroine's sparkles as her mission marks them: her icon, and what runs when the player opens their area
    public class ShiningArea
    {
        public Sprite Icon;
        public Func<UniTask> AreaEvent;

        public void Init(Sprite icon) => Icon = icon;

        public void OnAreaEvent(Func<UniTask> areaEvent) => AreaEvent = areaEvent;
    }
}
