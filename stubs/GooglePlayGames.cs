// Stand-in for the games sign-in and achievements service, which can't be reached here: it keeps
// and prints only what this run reported.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// Social's active platform once activated; it is its own local user.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		
		Dictionary<string, double> achievements = new Dictionary<string, double>();
		List<string> scores = new List<string>();
		
		public bool authenticated { get; private set; }
		
		public ILocalUser localUser { get { return this; } }
		
		public static void Activate ()
		{
			if(!(Social.Active is PlayGamesPlatform))
			{
				Social.Active = new PlayGamesPlatform();
			}
		}
		
		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("games: signed in");
			callback(true);
		}
		
		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			Console.WriteLine("games: achievement " + achievementID + " " + progress + "%");
			callback(true);
		}
		
		public void ReportScore (long score, string board, Action<bool> callback)
		{
			scores.Add("score " + score + " on " + board);
			Console.WriteLine("games: " + scores.Last());
			callback(true);
		}
		
		public void ShowAchievementsUI ()
		{
			Console.WriteLine("games: achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
		}
		
		public void ShowLeaderboardUI ()
		{
			Console.WriteLine("games: leaderboard: " + string.Join(", ", scores));
		}
	}
}
