/*
 * Builds the boss room's show and hide tweens. Both are stored in the shared _sequence and
 * returned paused with auto-kill off. ShowSequence first puts the sorting groups on the Background
 * layer and makes the fade renderers transparent. Its tween then activates the room, moves the
 * camera to the elevator point and plays elevator sounds. It then locks the two UI raycasters,
 * fades the renderers in and plays door and step sounds. Finally it unlocks input, restores the
 * Guest layer and starts the room's background music. HideSequence locks input, fades the
 * renderers out, unlocks and deactivates the room.
 */
using DG.Tweening;
using Obmelia.PlayScene.Home;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.BossRoom
{
    public partial class HotelBossRoom
    {
        public Sequence ShowSequence()
        {
            // Background applies at once, before the tween plays, and stays until the final
            // callback switches back to Guest.
            _sortableObjects.ForEach(sortable => sortable.sortingLayerName = "Background");

            if (_fadeRenderers.Any())
            {
                for (int i = 0; i < _fadeRenderers.Count; i++)
                {
                    // Alpha goes to 0 so the later fade to 1 starts from invisible.
                    _fadeRenderers[i].color = _fadeRenderers[i].color.Reset(alpha: 0);
                }
            }

            // Kills whichever show or hide tween was last built, so the two never drive the
            // renderers at the same time.
            _sequence.Kill();
            // The joined sequence carries the steps after the camera move. Timed from its own
            // start: elevator sound at 0.5 s, arrival sound and input lock at 1.5 s, and a fade
            // from 1.67 s to 1.84 s. Then the door sound at 2.04 s, steps at 3.04 s and unlock at
            // 4.04 s.
            _sequence = DOTween.Sequence()
                .SetAutoKill(false)
                .OnKill(() => { })
                .OnRewind(() => { })
                .Pause()
                .AppendCallback(() => { gameObject.SetActive(true); MainAreaManager.CameraController.CameraMoveToPosition(_elevatorMovePoint.transform.position, manualDelayTime: 0, duration: 1); }) // Set default
                .Join(DOTween.Sequence().SetDelay(1)
                    .Append(DOTween.Sequence()
                        .AppendInterval(0.5f)
                        .AppendCallback(() =>
                        {
                            // Its SetDelay(1) matches the camera move duration of 1.
                            SoundManager.Instance.PlaySFX("sfx_elevator_01");
                        })
                        .AppendInterval(1)
                        .AppendCallback(() =>
                        {
                            SoundManager.Instance.PlaySFX("sfx_elevator_arrive");
                        })
                    )
                    .AppendCallback(() =>
                    {
                        HotelUI.TimeBlockRaycaster.Lock(true);
                        HotelUI.NarrationRaycaster.Lock(true);
                    })
                    .Append(_fadeRenderers.Any() ? DOTween.Sequence()
                        .AppendInterval(0.34f / 2)
                        .Append(DOTween.Sequence().Do(() =>
                            {
                                for (int i = 0; i < _fadeRenderers.Count; i++)
                                {
                                    // Each fade lasts 0.17 s, half of 0.34, and the following
                                    // interval waits the same time.
                                    _fadeRenderers[i].DOFade(1, 0.34f / 2).SetEase(Ease.Linear);
                                }
                            }))
                        .AppendInterval(0.34f / 2) : null)
                    .AppendInterval(0.2f)
                    .AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySFX("sfx_elevator_doors_open");
                    })
                    .AppendInterval(1)
                    .AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySFX("sfx_actor_steps1");
                    })
                    .AppendInterval(1)
                    .AppendCallback(() =>
                    {
                        HotelUI.TimeBlockRaycaster.Lock(false);
                        HotelUI.NarrationRaycaster.Lock(false);

                        // Guests become sortable again only once input is unlocked.
                        _sortableObjects.ForEach(sortable => sortable.sortingLayerName = "Guest");

                        // Background music for SpotID.HotelBossRoom starts last.
                        AudioManager.RunBGList(SpotID.HotelBossRoom);
                    })
                );
            return _sequence;
        }

        public Sequence HideSequence()
        {
            // Applied immediately and not reverted here; ShowSequence restores it.
            _sortableObjects.ForEach(sortable => sortable.sortingLayerName = "Background");

            _sequence.Kill();
            // Total 1.34 s when renderers exist: a 1 s wait, then a 0.34 s fade out, then the
            // unlock.
            _sequence = DOTween.Sequence()
                .SetAutoKill(false)
                .OnKill(() => { })
                .OnRewind(() => { })
                .Pause()
                .AppendCallback(() =>
                {
                    HotelUI.TimeBlockRaycaster.Lock(true);
                    HotelUI.NarrationRaycaster.Lock(true);
                })
                .Append(_fadeRenderers.Any() ? DOTween.Sequence()
                    .AppendInterval(1)
                    .Append(DOTween.Sequence().Do(() =>
                    {
                        for (int i = 0; i < _fadeRenderers.Count; i++)
                        {
                            _fadeRenderers[i].DOFade(0, 0.34f).SetEase(Ease.Linear);
                        }
                    }))
                    .AppendInterval(0.34f) : null)
                .AppendCallback(() =>
                {
                    HotelUI.TimeBlockRaycaster.Lock(false);
                    HotelUI.NarrationRaycaster.Lock(false);

                    // Deactivation comes after the unlock, so input is restored first.
                    gameObject.SetActive(false);
                });
            return _sequence;
        }
    }
}
