/*
 * Gives Julia a serialized animator and a nullable slot for a time-based task.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Beach.MainSector.Julia
{
    public partial class Julia
    {
        [SerializeField] public Animator _animator;

        public UniTaskVoid? TimeTask;
    }
}
