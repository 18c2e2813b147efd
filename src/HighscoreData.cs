/*
 * Wraps an App42 cloud leaderboard. A single persistent Leaderboard instance creates the user and
 * scoreboard services in Awake, and every static method reaches them through that instance. When
 * user creation succeeds, the cloud user name is stored locally under "CloudUserName". Saving a
 * score and fetching the player's rank read that name back and fail at once if it is null. Each
 * request passes a nested App42CallBack adapter that turns the service's response or exception
 * into a plain Action call, turning scores into HighScoreUserData rows with a placement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.game;

/// <summary>
/// One leaderboard row: placement counts from 1, and highScore holds the service's score value cast
/// to float.
/// </summary>
public class HighScoreUserData {
	// Class to hold legeberd user data
	public int placement;
	public string name;
	public float highScore;
	
	public HighScoreUserData(int place, string name, float score) 
    {
		this.placement = place;
		this.name = name;
		this.highScore = score;
	}
}

public class Leaderboard : MonoBehaviour {

	//signup at https://api.shephertz.com/sign-up
	//https://apphq.shephertz.com/paas/dashboard#/
	private const string apiKey = "YOUR_APP42_API_KEY";
	private const string secretKey = "YOUR_APP42_SECRET_KEY";
	/// <summary>
	/// The board name sent with every save and query, so all calls read and write the same board.
	/// </summary>
	private const string gameName = "colorsquare";
    public static Leaderboard instance;

	public ServiceAPI serviceAPI;
	public UserService userService;
	public ScoreBoardService scoreBoardService;
	
	/// <summary>
	/// The services are created on every Awake, but only the first component becomes instance.
	/// Later copies destroy their object, so the static methods keep using one set of services.
	/// </summary>
	void Awake()
    {
        serviceAPI = new ServiceAPI(apiKey, secretKey);
        userService = new UserService(apiKey, secretKey);
        scoreBoardService = new ScoreBoardService(apiKey, secretKey);

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            GameObject.Destroy(gameObject);
        }

        GameObject.DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Seeds the board with 20 users named user__0 to user__19. Each gets one or two random scores
	/// from 0 to 10000, since Random.Range with ints excludes the upper bound.
	/// </summary>
	void generateDecoyData() 
    {
		for (int i = 0; i < 20; i++) {
			// Declared inside the loop, so each callback captures its own name rather than the
			// last one.
			string username = "user__" + i;
			CreateUser(username, delegate(bool success, int errorcode) {
				if (success) 
                {
					int scoreEntries = UnityEngine.Random.Range(1, 3);
					for (int j = 0; j < scoreEntries; j++) 
                    {
						float score = UnityEngine.Random.Range(0f, 10000f);
						instance.scoreBoardService.SaveUserScore(gameName, username, score, new GenericCallback());
					}
				} else 
                {
					print ("user create failed");
				}
			});
		}
	}
 
	/// <summary>
	/// Creates a cloud account only when no name is stored on this device; otherwise it reports
	/// (false, -1) at once. A synchronous App42Exception is reported as (false, -101). The
	/// service's own result arrives later through CreateUserCallback.
	/// </summary>
	public static void CreateUser(string userName, Action<bool, int> callBack) 
    {
        // Check if a username is already associated with this device
		string currentUserName = PersistentData.loadData<string>("CloudUserName");
        if (currentUserName == null || currentUserName == string.Empty)
        {
			try 
            {
				instance.userService.CreateUser(userName, "*****", userName + "@abc.com", new CreateUserCallback(callBack));
			} catch (App42Exception) 
            {
				callBack(false, -101);
			}
		} else 
        {
			callBack(false, -1);
		}
	}

	/// <summary>
	/// Needs the stored cloud name; when it is null, the callback gets false right away and nothing
	/// is sent.
	/// </summary>
	public static void SaveHighScore(float highScore, Action<bool> callBack) 
    {
		string userName = PersistentData.loadData<String>("CloudUserName");
		if (userName != null) {
			instance.scoreBoardService.SaveUserScore(gameName, userName, highScore, new SaveScoreCallback(callBack));
		} else 
        {
			callBack(false);
		}
	}

    /// <summary>
    /// Adapts user creation. A failure passes on the service's app error code. Success stores the
    /// returned user name under "CloudUserName", the key that CreateUser, SaveHighScore and
    /// GetUserRank read, then reports (true, 1).
    /// </summary>
    public class CreateUserCallback : App42CallBack
    {
        private Action<bool, int> originCallBack;

        public CreateUserCallback(Action<bool, int> callBack)
        {
            originCallBack = callBack;
        }

        public void OnException(System.Exception ex)
        {
            App42Exception appEx = (App42Exception)ex;
            originCallBack(false, appEx.GetAppErrorCode());
        }

        public void OnSuccess(object response)
        {
            User user = (User)response;
            PersistentData.saveData("CloudUserName", user.userName);
            originCallBack(true, 1);
        }
    }

    public class SaveScoreCallback : App42CallBack
    {
        private Action<bool> originCallBack;

        public SaveScoreCallback(Action<bool> callBack)
        {
            originCallBack = callBack;
        }

        public void OnException(System.Exception ex)
        {
            originCallBack(false);
        }

        public void OnSuccess(object response)
        {
            originCallBack(true);
        }
    }

    public static void GetLeaderboardData(int count, Action<bool, List<HighScoreUserData>> callBack)
    {
        instance.scoreBoardService.GetTopNRankers(gameName, count, new GetLeaderboardDataCallback(callBack));
    }

    public class GetLeaderboardDataCallback : App42CallBack 
    {
        private Action<bool, List<HighScoreUserData>> originCallBack;

        public GetLeaderboardDataCallback(Action<bool, List<HighScoreUserData>> callBack)
        {
            originCallBack = callBack;
        }

        public void OnException(System.Exception ex)
        {
            originCallBack(false, null);
        }

        public void OnSuccess(object response)
        {
            List<HighScoreUserData> list = new List<HighScoreUserData>();

            Game apiResponese = (Game)response;
            IList<Game.Score> data = apiResponese.GetScoreList();

            // Placement is the position in the returned list plus one, so rows keep the service's
            // order; the third entry gets placement 3.
            for (int i = 0; i < data.Count; i++)
            {
                HighScoreUserData userData = new HighScoreUserData(i + 1, data[i].GetUserName(), (float)data[i].GetValue());
                list.Add(userData);
            }
            originCallBack(true, list);
        }
    }

    /// <summary>
    /// With no stored name, reports (false, null) without sending a request.
    /// </summary>
    public static void GetUserRank(Action<bool, HighScoreUserData> callBack)
    {
        string userName = PersistentData.loadData<string>("CloudUserName");

        if (userName == null)
        {
            callBack(false, null);
            return;
        }
        instance.scoreBoardService.GetUserRanking(gameName, userName, new GetUserRankCallback(callBack));
    }

    public class GetUserRankCallback : App42CallBack
    {
        private Action<bool, HighScoreUserData> originCallBack;

        public GetUserRankCallback(Action<bool, HighScoreUserData> callBack)
        {
            originCallBack = callBack;
        }

        public void OnException(System.Exception ex)
        {
            originCallBack(false, null);
        }

        public void OnSuccess(object response)
        {
            Game apiResponese = (Game)response;
            List<Game.Score> data = new List<Game.Score>(apiResponese.GetScoreList());

            // A response with no scores reports failure.
            if (data.Count > 0)
            {
                // Highest score is highest in leaderboard 
                data.Sort(delegate(Game.Score data1, Game.Score data2) { return data2.GetValue().CompareTo(data1.GetValue()); });
                // After the descending sort, the best entry comes first: scores of 120 and 450
                // leave the 450 entry at index 0. Its rank string is then parsed, and a value that
                // won't parse leaves placement at 0.
                int placement = 0;
                int.TryParse(data[0].GetRank(), out placement);
                HighScoreUserData userData = new HighScoreUserData(placement, data[0].GetUserName(), (float)data[0].GetValue());
                originCallBack(true, userData);
            }
            else
            {
                originCallBack(false, null);
            }
        }
    }

	// Object for generic callbacks (used by generate decoy data)
	public class GenericCallback : App42CallBack 
    {
		/// <summary>
		/// Only logs the exception or response; the seeded scores use it because nothing waits on
		/// their result.
		/// </summary>
		public void OnException(Exception ex) 
        {
			print (ex);
		}
		public void OnSuccess(object response) 
        {		
			print (response);
		}
	} // end class 
}
