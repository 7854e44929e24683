namespace GooglePlayGames.BasicApi
{
    /// Where to load data from.
    ///
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork may return cached data; ReadNetworkOnly always asks the server.
        /// </summary>
        ReadCacheOrNetwork = 0, ReadNetworkOnly = 1,
    }
}
