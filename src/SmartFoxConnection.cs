using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// The connected SmartFox client, published by NetWorld once the connection is up, and the
/// extension requests the game sends through it.
/// </summary>
public static class SmartFoxConnection
{
    public static SmartFox Connection { get; set; }

    public static void SendExtensionMessage(string cmd)
    {
        SendExtensionMessage(cmd, new SFSObject());
    }

    public static void SendExtensionMessage(string cmd, ISFSObject data)
    {
        Connection.Send(new ExtensionRequest(cmd, data));
    }

    /// <summary>
    /// Sends a chat message ("Chat.chat").
    /// </summary>
    public static void SendExtensionMessageChat(ISFSObject data)
    {
        SendExtensionMessage("Chat.chat", data);
    }
}
