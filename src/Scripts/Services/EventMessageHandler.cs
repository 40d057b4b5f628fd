using System.Collections.Generic;
using Obmelia;
using R3;

namespace GPM.UI.Components
{
    // Holds the scenario event that is waiting to be played, per event server.
    public class EventMessageHandler : Singleton<EventMessageHandler>
    {
        public List<EventServer> Servers { get; } = new() { new EventServer() };
    }

    public class EventServer
    {
        public EventProvider EventProvider { get; } = new();
    }

    public class EventProvider
    {
        public ReactiveProperty<EventID> CurrentEventID { get; } = new(EventID.None);
    }
}
