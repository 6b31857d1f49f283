// Stand-in for the Google Play Games plugin (GooglePlayGames.BasicApi): the client configuration
// and its builder, which the game builds with no options.
using System;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
