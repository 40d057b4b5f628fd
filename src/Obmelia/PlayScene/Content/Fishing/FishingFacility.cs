using Cysharp.Threading.Tasks;
using DG.Tweening;
using Spine.Unity;
using Spine;

namespace Obmelia.PlayScene.Content.Fishing
{
    using UnityEngine;
    using UnityEngine.EventSystems;


}
