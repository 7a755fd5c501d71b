using System;
using System.Collections.Generic;

/// <summary>
/// A list of mails: the server's answer, the unread mail and the mailbox cache (PrefData).
/// </summary>
[Serializable]
public class ServerMessageData
{
    public List<MessageInfo> Data = new List<MessageInfo>();
}
