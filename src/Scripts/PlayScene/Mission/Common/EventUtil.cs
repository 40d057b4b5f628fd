using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.CommonUI;

namespace Obmelia.PlayScene.UI
{
    // Events started by missions, and the hooks missions put on them: a callback when an event plays (WaitPlayEvent),
    // an override of the next event's arguments (OverEventArgs), and actions run when a state is signalled
    // (AddStateAction; EventState.MissionComplete is signalled by each mini-game clear).
    public static partial class EventUtil
    {
        static readonly List<(EventID id, Action<PlayingEvent> onPlay, UniTaskCompletionSource done)> Waiters = new();
        static readonly List<(EventState state, Func<EventStateArgs, EventStateArgs> over, UniTaskCompletionSource done)> Overrides = new();
        static readonly Dictionary<EventState, List<(Action onState, Func<UniTask> onEnd)>> StateActions = new();
        static MiniGameManager _boundTo;

        // the mini-game cleared last (what a mission asks when MissionComplete is signalled)
        public static MiniGameID LastClearedMiniGame { get; private set; }

        // hooks belong to one play scene: a new scene starts without them
        static void Bind()
        {
            var manager = MiniGameManager.Instance;
            if (manager == null || ReferenceEquals(manager, _boundTo)) return;
            _boundTo = manager;
            Waiters.Clear(); Overrides.Clear(); StateActions.Clear();
            _playing = 0;
            manager.OnMiniGameClear.Subscribe(new Observer<MiniGameID> { _name = nameof(EventUtil), _action = id =>
            {
                if (!ReferenceEquals(manager, _boundTo)) return;
                LastClearedMiniGame = id;
                Signal(EventState.MissionComplete);
            } });
        }

        public static bool IsWaited(EventID eventID) { Bind(); return Waiters.Any(w => w.id == eventID); }

        static int _playing;

        // queued: the event waits for the one playing to end
        public static void StartEvent(EventID eventID, bool queued = true) { Bind(); Play(eventID, queued, true).Forget(); }

        // a sub event plays at once and is not recorded as done
        public static void StartSubEvent(EventID eventID) { Bind(); Play(eventID, false, false).Forget(); }

        // Plays the event once the hooks set in the same frame are in place: its lines if a mission gave some, else its scenario
        static async UniTask Play(EventID eventID, bool queued, bool record)
        {
            await UniTask.Yield();
            if (queued) await UniTask.WaitUntil(() => _playing == 0);
            _playing++;
            try { await PlayNow(eventID, record); }
            finally { _playing--; }
        }

        static async UniTask PlayNow(EventID eventID, bool record)
        {
            var playing = new PlayingEvent { EventID = eventID };
            var args = Raise(EventState.MustPlayEvent, new EventStateArgs { PlayingEvent = playing, Context = playing.Context });
            playing = args.PlayingEvent;
            args.Context = args.PlayingEvent.Context;
            playing.Context = Raise(EventState.MustUpdateContext, args).Context;
            var waiters = Waiters.Where(w => w.id == eventID).ToList();
            Waiters.RemoveAll(w => waiters.Contains(w));
            // a hook that fails does not hold the event up
            foreach (var w in waiters)
                try { w.onPlay?.Invoke(playing); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            if (playing.Context?.ListData is { Count: > 0 } lines && CommonUIManager.Instance != null)
                await CommonUIManager.Instance.StartDialogue(lines, playing.CloseOption.HasFlag(PlayingEvent.CloseType.CloseUI));
            else if (EventManager.Instance != null)
                await (record ? EventManager.Instance.PlayEvent(eventID) : EventManager.Instance.PlayGallery(eventID));
            if (playing.CloseOption.HasFlag(PlayingEvent.CloseType.ContextInit)) playing.Context = new EventContext();
            foreach (var w in waiters) w.done.TrySetResult();
        }

        // Ends when the event has played; onPlay runs as it starts
        public static UniTask WaitPlayEvent(EventID eventID, Action<PlayingEvent> onPlay = null)
        {
            Bind();
            var done = new UniTaskCompletionSource();
            Waiters.Add((eventID, onPlay, done));
            return done.Task;
        }

        // Ends when the state is next reached; over changes its arguments
        public static UniTask OverEventArgs(EventState state, Func<EventStateArgs, EventStateArgs> over)
        {
            Bind();
            var done = new UniTaskCompletionSource();
            Overrides.Add((state, over, done));
            return done.Task;
        }

        public static UniTask OverEventArgs(EventState state, Func<EventStateArgs, EventContext> over) =>
            OverEventArgs(state, args => { args.Context = over(args); return args; });

        public static UniTask OverEventArgs(EventState state, Action<EventStateArgs> over) => OverEventArgs(state, args => { over(args); return args; });

        // The state is reached: the first override waiting for it changes the arguments
        public static EventStateArgs Raise(EventState state, EventStateArgs args)
        {
            Bind();
            int index = Overrides.FindIndex(o => o.state == state);
            if (index < 0) return args;
            var (_, over, done) = Overrides[index];
            Overrides.RemoveAt(index);
            args = over(args) ?? args;
            done.TrySetResult();
            return args;
        }

        public static void AddStateAction(EventState state, Action onState, Func<UniTask> onEnd)
        {
            Bind();
            if (!StateActions.TryGetValue(state, out var list)) StateActions[state] = list = new();
            list.Add((onState, onEnd));
        }

        public static void RemoveStateAction(EventState state) => StateActions.Remove(state);

        public static void Signal(EventState state)
        {
            if (StateActions.TryGetValue(state, out var list))
                foreach (var (onState, _) in list.ToArray()) onState?.Invoke();
        }

        // The detection the state actions served is over: their end callbacks run
        public static async UniTask EndState(EventState state)
        {
            if (!StateActions.TryGetValue(state, out var list)) return;
            foreach (var (_, onEnd) in list.ToArray())
                if (onEnd != null) await onEnd();
        }
    }
}
