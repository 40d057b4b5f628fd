using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // Plays the talk of events and missions one at a time; events asked for while one plays wait in the queue.
    public class DialogueManager : Singleton<DialogueManager>
    {
        /// <summary>
        /// Events asked for while one plays, played in order once it ends.
        /// </summary>
        public readonly Queue<EventID> _eventQueue = new();
        public bool _isPlaying;

        public static DialogueManager Inst => Instance;

        // False while a scripted talk must not be interrupted by clicks on the scene.
        public bool IsInteractable { get; set; } = true;

        public bool IsPlaying() => _isPlaying;

        public async UniTask Play(EventID eventID)
        {
            _isPlaying = true;
            // The finally clears the flag even when the event throws, so later QueueEvent calls
            // start playing instead of queueing.
            try { await EventManager.Instance.PlayEvent(eventID); }
            finally { _isPlaying = false; }
            // Each queued event plays through this same method, so the queue empties one event at
            // a time.
            if (_eventQueue.Count > 0) await Play(_eventQueue.Dequeue());
        }

        public async UniTask ExecuteEvent(EventID eventID) => await Play(eventID);

        public void QueueEvent(EventID eventID)
        {
            // While something plays, the event waits its turn. Otherwise it starts now, and the
            // caller does not await it.
            if (_isPlaying) _eventQueue.Enqueue(eventID);
            else Play(eventID).Forget();
        }

        public static async UniTask TalkAreaDialogue(DialogueData data) => await CommonUIManager.Instance.StartDialogue(data);

        public static async UniTask TalkAreaDialogue(List<DialogueData> datas) => await CommonUIManager.Instance.StartDialogue(datas);

        public async UniTask PlayAfterDialogueWithEndAsync(List<DialogueData> datas, Action onEnd)
        {
            _isPlaying = true;
            try { await CommonUIManager.Instance.StartDialogue(datas); }
            finally
            {
                _isPlaying = false;
                IsInteractable = true;
            }
            // onEnd runs only after the flag and interactivity are back, and only if the dialogue
            // did not throw. Queued events play after it.
            onEnd?.Invoke();
            if (_eventQueue.Count > 0) await Play(_eventQueue.Dequeue());
        }
    }
}
