/*
 * Runs one choice round of the interaction UI: StartInteraction wraps each entry's click so a pick
 * also ends the round, opens the UI, and waits on a completion source that EndInteraction (also
 * wired to the dim image) completes. The fade sequences and the localized entry texts serve the
 * same panel.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public partial class InteractionUI : ILocalizable
    {
        public UniTaskCompletionSource _interactionDone;

        public UniTask StartInteraction(InteractionUIData data, bool dimImageButtonInteractable = true)
            => StartInteraction(new List<InteractionUIData> { data }, dimImageButtonInteractable);

        // Shows the entries and waits until one is picked (its OnClick has run) or the dim image is clicked
        public async UniTask StartInteraction(List<InteractionUIData> datas, bool dimImageButtonInteractable = true)
        {
            // A round still pending is completed here, so its awaiting caller resumes before the
            // new round takes over the shared source.
            _interactionDone?.TrySetResult();
            // The local copy lets each wrapped click check whether its own round is still the
            // current one.
            var done = _interactionDone = new UniTaskCompletionSource();

            var wrapped = new List<InteractionUIData>();
            foreach (var data in datas)
            {
                var entry = data;
                var onClick = data.OnClick;
                entry.OnClick = picked =>
                {
                    onClick?.Invoke(picked);
                    // A click from a round that a newer StartInteraction replaced runs its handler
                    // but does not close the newer round.
                    if (_interactionDone == done) EndInteraction();
                };
                wrapped.Add(entry);
            }

            Init(wrapped);

            SetDimImageButtonInteractable(dimImageButtonInteractable);
            // Removing before adding keeps a single EndInteraction listener however many rounds
            // are started.
            _dimImageButton.onClick.RemoveListener(EndInteraction);
            _dimImageButton.onClick.AddListener(EndInteraction);

            await OpenUI();
            await done.Task;
        }

        public Sequence CreateOpenSequence()
        {
            // Alpha is set to zero first, so each opening fades in over 0.2 seconds from
            // invisible.
            _canvasGroup.alpha = 0f;
            _sequence = DOTween.Sequence().Append(_canvasGroup.DOFade(1f, 0.2f));
            return _sequence;
        }

        public Sequence CreateCloseSequence()
        {
            // A fade still running is stopped so the two tweens do not both drive the alpha.
            _sequence?.Kill();
            _sequence = DOTween.Sequence().Append(_canvasGroup.DOFade(0f, 0.2f));
            return _sequence;
        }

        public void StartShow() => Show();

        public void StarrtHide() => Hide();

        public void EndInteraction()
        {
            Hide();
            // TrySetResult does nothing on a source that is already completed, so a second end
            // call changes nothing.
            _interactionDone?.TrySetResult();
        }

        // Lets the hover/click sounds of the entries play again
        public void InitSound()
        {
            foreach (var player in GetComponentsInChildren<SoundPlayerBase>(true))
                player.Playable = true;
        }

        public UniTask ApplyLocalizeData()
        {
            foreach (var selection in ActivateSelection)
                selection.Text = LocalizeManager.LocalizeText(selection.State.Data.Name);
            return UniTask.CompletedTask;
        }
    }
}
