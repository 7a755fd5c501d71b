namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Options for the selection of a data source to fetch the data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// The ReadCacheOrNetwork. Use a successfully cached copy instead of going
        /// to the network, if one is available.  If a cached copy isn't available, go to
        /// the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// The ReadNetworkOnly. Read only from the network.  If a cached copy is available,
        /// it will be updated upon receiving a copy from the server.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
