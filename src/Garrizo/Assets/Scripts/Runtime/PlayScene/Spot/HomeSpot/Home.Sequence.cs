/*
 * Fades the home's extra sprites in with a sound while UI input is blocked. FadeRenderersReset
 * sets every renderer in _fadeRenderers to alpha 0. BurningSequence then builds a tween that locks
 * the two HotelUI raycasters, plays a fire sound, fades the same renderers to full opacity, waits,
 * and unlocks. The tween is kept in the _sequence field declared in Home.cs. It is returned
 * paused, so the caller must play it, and it should normally run after the reset.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    public partial class Home
    {
        public void FadeRenderersReset()
        {
            if (_fadeRenderers.Any())
            {
                for (int i = 0; i < _fadeRenderers.Count; i++)
                {
                    // Alpha goes to 0 so the DOFade(1) in BurningSequence starts from invisible.
                    _fadeRenderers[i].color = _fadeRenderers[i].color.Reset(alpha: 0);
                }
            }
        }

        public Sequence BurningSequence()
        {
            // Stops any earlier tween held in _sequence before the field is overwritten, so two
            // copies never drive the same renderers.
            _sequence.Kill();
            // Auto-kill is off so the returned tween survives completion and can be replayed.
            // Pause means nothing runs until the caller plays it.
            _sequence = DOTween.Sequence()
                .SetAutoKill(false)
                .OnKill(() => { })
                .OnRewind(() => { })
                .Pause()
                .AppendCallback(() =>
                {
                    // Both raycasters stay locked until the final callback, about 5.34 s later (5
                    // + 0.34).
                    HotelUI.TimeBlockRaycaster.Lock(true);
                    HotelUI.NarrationRaycaster.Lock(true);
                })
                .Append(DOTween.Sequence()
                    .Append(DOTween.Sequence().Do(() =>
                    {
                        // The fades start here as standalone tweens rather than nested ones, so
                        // the sequence does not wait on them. The 0.34 s interval below matches
                        // their duration.
                        SoundManager.Instance.PlaySFX("sfx_eff_burn_of_small_fire");
                        for (int i = 0; i < _fadeRenderers.Count; i++)
                        {
                            _fadeRenderers[i].DOFade(1, 0.34f).SetEase(Ease.Linear);
                        }
                    }))
                    .AppendInterval(5)
                    .AppendInterval(0.34f))
                .AppendCallback(() =>
                {
                    HotelUI.TimeBlockRaycaster.Lock(false);
                    HotelUI.NarrationRaycaster.Lock(false);
                });
            // Returned unplayed; see the Pause above.
            return _sequence;
        }
    }
}
