// Stand-in for the SmartFox 2X client (Sfs2X): client object, events, requests and messages. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Bitswarm;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        readonly Queue<BaseEvent> queue = new Queue<BaseEvent>();

        public SmartFox() { BitSwarm = new BitSwarmClient(this); }

        public BitSwarmClient BitSwarm { get; private set; }
        public bool IsConnected { get; internal set; }

        public void AddEventListener(string type, EventListenerDelegate listener)
        {
            List<EventListenerDelegate> list;
            if (!listeners.TryGetValue(type, out list)) listeners[type] = list = new List<EventListenerDelegate>();
            list.Add(listener);
        }

        public void RemoveAllEventListeners() { listeners.Clear(); }

        public void Connect(string host, int port) { GameServer.Connect(this, host, port); }

        // A client-side close: the connection is lost with reason "manual", as in SmartFox.
        public void Disconnect()
        {
            if (!IsConnected) return;
            GameServer.Disconnect(this);
            Enqueue(SFSEvent.CONNECTION_LOST, "reason", "manual");
        }

        public void KillConnection()
        {
            if (!IsConnected) return;
            GameServer.Disconnect(this);
            Enqueue(SFSEvent.CONNECTION_LOST, "reason", "unknown");
        }

        public void InitUDP(string host, int port) { Enqueue(SFSEvent.UDP_INIT, "success", true); }

        public void Send(IRequest request) { BitSwarm.Send(request.Message); }

        // Events wait in the queue until the game calls this, so listeners run on the caller's thread
        // (ThreadSafeMode). Events queued by the listeners themselves wait for the next call.
        public void ProcessEvents()
        {
            BaseEvent[] events;
            lock (queue) { events = queue.ToArray(); queue.Clear(); }
            foreach (var evt in events)
            {
                List<EventListenerDelegate> list;
                if (listeners.TryGetValue(evt.Type, out list))
                    foreach (var listener in list.ToArray()) listener(evt);
            }
        }

        internal void Enqueue(string type, params object[] keyValues)
        {
            var args = new Hashtable();
            for (int i = 0; i < keyValues.Length; i += 2) args[keyValues[i]] = keyValues[i + 1];
            lock (queue) queue.Enqueue(new SFSEvent(type, args));
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, Hashtable args) { Type = type; Params = args; }
        public string Type { get; private set; }
        public Hashtable Params { get; private set; }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string UDP_INIT = "udpInit";

        public SFSEvent(string type, Hashtable args) : base(type, args) { }
    }
}

namespace Sfs2X.Entities
{
    // Named only as the type of ExtensionRequest's room argument, which the game passes as null.
    public interface Room { }
}

namespace Sfs2X.Bitswarm
{
    public interface IMessage
    {
        int Id { get; set; }
        bool IsEncrypted { get; set; }
        int TargetController { get; set; }
        ISFSObject Content { get; set; }
    }

    public class Message : IMessage
    {
        public int Id { get; set; }
        public bool IsEncrypted { get; set; }
        public int TargetController { get; set; }
        public ISFSObject Content { get; set; }
    }

    // The socket layer: hands each message to the in-process server stand-in.
    public class BitSwarmClient
    {
        readonly SmartFox sfs;
        internal BitSwarmClient(SmartFox sfs) { this.sfs = sfs; }
        public void Send(IMessage message) { GameServer.Receive(sfs, message); }
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        IMessage Message { get; }
    }

    // Request ids and content keys follow the SmartFox 2X protocol: login is 1 (zone "zn", user "un",
    // password "pw", params "p"), an extension call is 13 (command "c", room id "r", params "p").
    public class LoginRequest : IRequest
    {
        public const int ID = 1;

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            var content = new SFSObject();
            content.PutUtfString("zn", zoneName);
            content.PutUtfString("un", userName);
            content.PutUtfString("pw", password);
            if (parameters != null) content.PutSFSObject("p", parameters);
            Message = new Message { Id = ID, TargetController = 0, Content = content };
        }

        public IMessage Message { get; private set; }
    }

    public class ExtensionRequest : IRequest
    {
        public const int ID = 13;

        public ExtensionRequest(string extCmd, ISFSObject parameters, Entities.Room room = null, bool useUDP = false)
        {
            var content = new SFSObject();
            content.PutUtfString("c", extCmd);
            content.PutInt("r", -1);
            content.PutSFSObject("p", parameters ?? new SFSObject());
            Message = new Message { Id = ID, TargetController = 1, Content = content };
        }

        public IMessage Message { get; private set; }
    }
}
