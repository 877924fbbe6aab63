// Stand-in for Google Play Games' GooglePlayGames.BasicApi.PlayGamesClientConfiguration (no game service here):
// an empty configuration.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
