/*
 * A touch on a live insect kills it with a short fade-out. The game clears as soon as no insect in
 * _insects is alive. ResetForPlay makes every insect alive and visible again.
 */
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.ExterminationPotInsect
{
    // Insects pop up in the pot and hop around; touching a visible one kills it. All killed: cleared
    public partial class ExterminationPotInsect
    {
        [SerializeField] public AudioClip _killSfx;
        [SerializeField] public AudioClip _cancelSfx;

        public void KillPotInsect(PotInsect insect)
        {
            // Ignored when the game is not interactable or the insect is already dead, so a second
            // touch does nothing.
            if (!Interactable || !insect.IsAlive) return;
            insect.Die();
            AliveInsects.Add(insect);
            KillInsect(insect);
            if (_insects.TrueForAll(i => !i.IsAlive)) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            AliveInsects.Clear();
            _showTime = 0f;
            foreach (var insect in _insects) insect.RestartTimer();
        }
    }

    public partial class PotInsect
    {
        [SerializeField] public Vector2 _potHalfSize = new(150f, 60f);
        public bool _isDead;
        public float DieTimer;

        public bool IsAlive => !_isDead;

        // Hops to another spot of the pot and shows itself there
        public void ChangeToAnotherPosition()
        {
            if (_isDead) return;
            gameObject.SetActive(true);
            _image.color = Color.white;
            // Float Random.Range includes both ends, so by default x falls in -150..150 and y in
            // -60..60 around the anchor.
            _rectTransform.anchoredPosition = new Vector2(Random.Range(-_potHalfSize.x, _potHalfSize.x), Random.Range(-_potHalfSize.y, _potHalfSize.y));
            // The running show tween is killed first, so two sequences never fade the same image.
            _showSequence?.Kill();
            _showSequence = GetShowSequence(1.5f).Play();
        }

        // Dead insects count the time since they died
        public void UpdateInsectState()
        {
            if (_isDead) DieTimer += Time.deltaTime;
        }

        public void Die()
        {
            _isDead = true;
            DieTimer = 0f;
            _showSequence?.Kill();
            GetHideSequence(0.2f).Play();
        }

        public void RestartTimer()
        {
            _isDead = false;
            DieTimer = 0f;
            _image.color = Color.white;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Fades out, then deactivates the object; RestartTimer restores the colour and turns it
        /// back on.
        /// </summary>
        public Sequence GetHideSequence(float duration) =>
            DOTween.Sequence().Append(_image.DOFade(0f, duration)).AppendCallback(() => gameObject.SetActive(false));
    }
}
