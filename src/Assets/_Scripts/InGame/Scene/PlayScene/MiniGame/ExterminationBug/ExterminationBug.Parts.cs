using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.ExterminationBug
{
    public partial class ExterminationBug
    {
        [SerializeField] public AudioClip _attackSfx;
        [SerializeField] public AudioClip _cancelSfx;

        // Once the round starts, each bug gets a path of its own (picked at random among the kitchen's paths)
        public void LateUpdate()
        {
            if (!Interactable || _isEnd || AliveBugs.Count > 0 || _paths == null || _paths.Count == 0 || !CanSet) return;
            PreparePathDatas.Add(_paths[Random.Range(0, _paths.Count)]);
        }
    }

    public partial class Bug
    {
        [SerializeField] public float _moveDuration = 2f;

        // Crawls from one end of the path to the other and back
        public Sequence GetMoveSequence(BugMovePathData pathData)
        {
            RectTransform.position = pathData.From.position;
            return DOTween.Sequence()
                .Append(RectTransform.DOMove(pathData.To.position, _moveDuration).SetEase(Ease.Linear))
                .Append(RectTransform.DOMove(pathData.From.position, _moveDuration).SetEase(Ease.Linear))
                .SetLink(gameObject);
        }
    }
}
