// Stand-in for the SmartFox game server, which is not rebuilt: an in-process server that answers each
// request from a reply file in ReplyDir. Host API: ReplyDir, Push, Drop.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Sfs2X.Bitswarm;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X
{
    public static class GameServer
    {
        // Folder holding the replies: login.json for the login, X.json for extension request X.
        // Unset, there is no server and every connection fails.
        public static string ReplyDir;

        static SmartFox client;   // the client last connected; pushes go to it
        static readonly Dictionary<string, int> served = new Dictionary<string, int>();
        static readonly object gate = new object();

        internal static void Connect(SmartFox sfs, string host, int port)
        {
            if (ReplyDir == null)
            {
                sfs.Enqueue(SFSEvent.CONNECTION, "success", false, "error", "Connection refused");
                return;
            }
            Console.WriteLine("server: connect " + host + ":" + port);
            sfs.IsConnected = true;
            client = sfs;
            sfs.Enqueue(SFSEvent.CONNECTION, "success", true);
        }

        internal static void Disconnect(SmartFox sfs) { sfs.IsConnected = false; }

        // Every message the client sends arrives here (LoginRequest, ExtensionRequest, or the login
        // message NetWorld builds by hand and sends through BitSwarm). Replies are queued on the
        // sending client and reach the game only through its ProcessEvents.
        internal static void Receive(SmartFox sfs, IMessage message)
        {
            if (!sfs.IsConnected) return;
            lock (gate)
            {
                ISFSObject content = message.Content;
                ISFSObject p = content.GetSFSObject("p") ?? new SFSObject();
                if (message.Id == LoginRequest.ID)
                {
                    string user = content.GetUtfString("un");
                    Console.WriteLine("server <- login " + user + " " + p.ToJson());
                    SFSObject reply = Reply("login");
                    if (reply == null) return;
                    if (reply.ContainsKey("error"))
                        sfs.Enqueue(SFSEvent.LOGIN_ERROR, "errorMessage", reply.GetUtfString("error"), "errorCode", (short)1);
                    else
                        sfs.Enqueue(SFSEvent.LOGIN, "user", user, "data", reply);
                }
                else if (message.Id == ExtensionRequest.ID)
                {
                    // The request name is the extension command; a command wrapped in a channel
                    // request carries it as params "cmd" instead.
                    string cmd = p.ContainsKey("cmd") ? p.GetUtfString("cmd") : content.GetUtfString("c");
                    Console.WriteLine("server <- " + cmd + " " + p.ToJson());
                    SFSObject reply = Reply(cmd);
                    if (reply == null) return;
                    // The game reads replies to its requests on the "commandRequest" channel only
                    // (NetWorld.OnExtensionResponse -> SystemMessage, ChooseManager.OnExtensionResponse)
                    // and takes the request name from the params' "cmd"; other channels are pushes.
                    reply.PutUtfString("cmd", cmd);
                    sfs.Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", "commandRequest", "params", reply);
                }
            }
        }

        // The reply for request NAME: ReplyDir/NAME.json holding an object, or an array whose entries
        // answer successive requests in turn, the last one answering every request after that.
        // No file, no reply.
        static SFSObject Reply(string name)
        {
            string path = System.IO.Path.Combine(ReplyDir, name + ".json");
            if (!System.IO.File.Exists(path)) return null;
            using (var doc = JsonDocument.Parse(System.IO.File.ReadAllText(path)))
            {
                JsonElement root = doc.RootElement;
                if (root.ValueKind == JsonValueKind.Array)
                {
                    int n;
                    served.TryGetValue(name, out n);
                    served[name] = n + 1;
                    int count = root.GetArrayLength();
                    if (count == 0) return null;
                    root = root[Math.Min(n, count - 1)];
                }
                return Conv.FromElement(root) as SFSObject;
            }
        }

        // A message the server sends on its own (chatRequest, notifyRequest, ...), for the console's push.
        public static void Push(string channel, string json)
        {
            if (client == null || !client.IsConnected) { Console.WriteLine("server: no client connected"); return; }
            Console.WriteLine("server -> " + channel);
            client.Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", channel, "params", SFSObject.FromJson(json));
        }

        // The server drops the connection: the client gets CONNECTION_LOST.
        public static void Drop()
        {
            if (client == null || !client.IsConnected) return;
            client.IsConnected = false;
            client.Enqueue(SFSEvent.CONNECTION_LOST, "reason", "unknown");
        }
    }
}
