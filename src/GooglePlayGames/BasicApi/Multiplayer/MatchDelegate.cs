namespace GooglePlayGames.BasicApi.Multiplayer
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Match (turn-based) callback delegate. To be set using the PlayGamesClientConfiguration.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
