using System;

/// <summary>
/// The server settings (StaticParam.ServerAPI): the server's clock, the latest app version with
/// its store ids, and a notice for the players.
/// </summary>
[Serializable]
public class ServerSetting
{
    /// <summary>
    /// A sale pack's schedule and discount as the server sends it (SMShopPackData.UpdateFromServer).
    /// </summary>
    [Serializable]
    public class PackSetting
    {
        public string PackID;
        public string OpenTime;
        public string EndTime;
        public int SavePercent;
    }

    /// <summary>
    /// The server's current time, "yyyy-MM-dd HH:mm:ss" (read with ToDateTime).
    /// </summary>
    public string Time;
    public string Message;
    /// <summary>
    /// Dotted, such as "1.2.0".
    /// </summary>
    public string Version;
    public bool ForceUpdate;
    public string AppAndroidID;
    public string AppIosID;
    public PackSetting[] Packs;
}
