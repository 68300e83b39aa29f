/*
 * Contract for registering delegates per event id, posting or sending events, and clearing every
 * registration.
 */
namespace Light2020 {
    using System;

    public interface INotifier {
        void AddEvent(int id, Delegate dle);
        void RemoveEvent(int evtId, Delegate del);
        void PostEvent(BaseEvent evt);
        void PostEvent(int svcId, BaseEvent evt);
        void SendEvent(BaseEvent ev);
        void Clear();
    }
}
