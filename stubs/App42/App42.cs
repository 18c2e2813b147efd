// Small working replacement of the App42 cloud user and scoreboard services (not reachable here):
// users and scores are kept in memory for the life of the process, shared by every service object,
// and callbacks are called at once on the caller's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	public class App42Exception : Exception
	{
		readonly int appErrorCode;
		public App42Exception(string message, int appErrorCode) : base(message) { this.appErrorCode = appErrorCode; }
		public int GetAppErrorCode() { return appErrorCode; }
	}

	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey) { }
	}

	static class Store
	{
		public static readonly Dictionary<string, User> users = new Dictionary<string, User>();
		public static readonly Dictionary<string, List<Game.Score>> games = new Dictionary<string, List<Game.Score>>();
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class User
	{
		public string userName;
	}

	public class UserService
	{
		public UserService(string apiKey, string secretKey) { }

		/// <summary>Throws for a blank name or an e-mail that is not an address; a taken name fails with
		/// app error code 2001.</summary>
		public void CreateUser(string userName, string password, string email, App42CallBack callBack)
		{
			if (string.IsNullOrWhiteSpace(userName) || !Regex.IsMatch(email, @"^[^\s@]+@[^\s@]+\.[^\s@]+$"))
				throw new App42Exception("userName or emailAddress is not valid", 1400);
			if (Store.users.ContainsKey(userName))
			{
				callBack.OnException(new App42Exception("The request parameters are invalid. Username '" + userName + "' already exists.", 2001));
				return;
			}
			User user = new User { userName = userName };
			Store.users[userName] = user;
			callBack.OnSuccess(user);
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class Game
	{
		readonly IList<Score> scoreList;
		internal Game(IList<Score> scores) { scoreList = scores; }
		public IList<Score> GetScoreList() { return scoreList; }

		public class Score
		{
			internal string userName, rank;
			internal double value;
			public string GetUserName() { return userName; }
			public double GetValue() { return value; }
			public string GetRank() { return rank; }
		}
	}

	public class ScoreBoardService
	{
		public ScoreBoardService(string apiKey, string secretKey) { }

		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
		{
			if (!Store.games.ContainsKey(gameName)) Store.games[gameName] = new List<Game.Score>();
			Game.Score score = new Game.Score { userName = userName, value = gameScore };
			Store.games[gameName].Add(score);
			callBack.OnSuccess(new Game(new List<Game.Score> { score }));
		}

		/// <summary>The best score of each user, highest first, ranked from 1.</summary>
		static List<Game.Score> ranking(string gameName)
		{
			List<Game.Score> best = Store.games[gameName].GroupBy(s => s.userName)
				.Select(g => g.OrderByDescending(s => s.value).First()).OrderByDescending(s => s.value).ToList();
			return best.Select((s, i) => new Game.Score { userName = s.userName, value = s.value, rank = (i + 1).ToString() }).ToList();
		}

		public void GetTopNRankers(string gameName, int max, App42CallBack callBack)
		{
			if (!Store.games.ContainsKey(gameName)) callBack.OnException(new App42Exception("Game '" + gameName + "' does not exist.", 3002));
			else callBack.OnSuccess(new Game(ranking(gameName).Take(max).ToList()));
		}

		/// <summary>Each score of the user, ranked where it stands among the other users' best.</summary>
		public void GetUserRanking(string gameName, string userName, App42CallBack callBack)
		{
			List<Game.Score> scores = Store.games.ContainsKey(gameName) ? Store.games[gameName].FindAll(s => s.userName == userName) : new List<Game.Score>();
			if (scores.Count == 0) callBack.OnException(new App42Exception("Scores for the user '" + userName + "' do not exist.", 3013));
			else
			{
				List<Game.Score> best = ranking(gameName);
				callBack.OnSuccess(new Game(scores.Select(s => new Game.Score { userName = userName, value = s.value,
					rank = (best.Count(r => r.userName != userName && r.value > s.value) + 1).ToString() }).ToList()));
			}
		}
	}
}
