// Stand-in for the games-services plug-in (GooglePlayGames, GooglePlayGames.BasicApi): there is no
// server. Sign-in answers true for a local player; the leaderboards keep each board's highest score.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		readonly BasicApi.Leaderboards leaderboards = new BasicApi.Leaderboards ();

		public static void Activate () {
			Social.Active = new PlayGamesPlatform ();
		}

		public ILocalUser localUser => this;
		public void Authenticate (Action<bool> callback) => callback (true);
		public void ReportScore (long score, string board, Action<bool> callback) {
			leaderboards.Report (score, board);
			callback (true);
		}
		public void ShowLeaderboardUI () => leaderboards.Show ();
	}
}

namespace GooglePlayGames.BasicApi {
	// The service's side of the leaderboards, kept in memory.
	public class Leaderboards {
		readonly Dictionary<string, long> best = new ();

		public void Report (long score, string board) {
			if (!best.TryGetValue (board, out long kept) || score > kept) best [board] = score;
		}

		public void Show () {
			Console.WriteLine ("(leaderboard: " + (best.Count == 0 ? "no scores" : string.Join (", ", best.Select (b => b.Key + " " + b.Value))) + ")");
		}
	}
}
