// Stand-in for the Google Play Games plug-in: no network and nobody signed in, so sign-in and
// score reports answer false; each call is printed.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        /// <summary>
        /// Nothing in this stub reads it.
        /// </summary>
        public static bool DebugLogEnabled;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            // The configuration is ignored here; the real plug-in sets up its client from it.
            Instance = new PlayGamesPlatform();
            Engine.Print("Play Games: InitializeInstance");
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Engine.Print("Play Games: Activate");
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Engine.Print("Play Games: Authenticate -> false");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("Play Games: ReportScore " + score + " " + board + " -> false");
            callback(false);
        }

        public void ShowLeaderboardUI(string board) => Engine.Print("Play Games: ShowLeaderboardUI " + board);
    }
}
