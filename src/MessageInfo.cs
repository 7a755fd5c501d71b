using System;

/// <summary>
/// One mail of the mailbox, as the server sends it and as the mailbox cache keeps it.
/// </summary>
[Serializable]
public class MessageInfo
{
    public string ID;
    public string Title;
    public string Description;
    /// <summary>
    /// "dd-MM-yyyy"; rows sort newest first by it.
    /// </summary>
    public string Time;
    public MailType Type;
    public bool IsClaim;
    /// <summary>
    /// What a gift mail grants; a new mail starts with an empty gift.
    /// </summary>
    public GiftReward Data = new GiftReward();
}
