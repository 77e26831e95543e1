// Stands in for the Google Play Games plugin's multiplayer types that src's delegates name.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
