/*
 * Runs online matchmaking on Unity's matchmaker. A player joins the first listed match that has
 * exactly one occupant, creates a match when the last page holds none, or hosts at once when the
 * tutorial flag reads 0. While a search runs, Update adds up time and after 15 seconds spawns a
 * bot in place of the missing opponent. Clients send their name and Elo with their add-player
 * request, and the server copies them onto the spawned controller. The static callbacks stored by
 * StartMatchmaking report match start and an opponent leaving.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

/// <summary>
/// Serialize and Deserialize must handle the fields in the same order, a string and then an Int32,
/// or the reader falls out of step.
/// </summary>
public class PlayerInfoMessage : MessageBase
{
	public string Name;
	public int Elo;

	public PlayerInfoMessage()
	{
		Name = string.Empty;
		Elo = 0;
	}

	public PlayerInfoMessage(string Name, int Elo)
	{
		this.Name = Name;
		this.Elo = Elo;
	}

	public override void Deserialize(NetworkReader reader)
	{
		Name = reader.ReadString();
		Elo = reader.ReadInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(Name);
		writer.Write(Elo);
	}
}

public class CPNetworkManager : NetworkManager
{
	public delegate void MatchCallback(CPNetworkManager sender);

	/// <summary>
	/// Yields null while the base singleton is unset or holds a NetworkManager of another type.
	/// </summary>
	public static CPNetworkManager Instance { get { return singleton as CPNetworkManager; } }
	/// <summary>
	/// Static so they outlive a single search; OnClientDisconnect passes them back into
	/// StartMatchmaking to restart the search.
	/// </summary>
	private static MatchCallback OnServerMatchStart;
	private static MatchCallback OnOpponentSurrender;

	private const float MaxSearchTime = 15f;
    [SerializeField] private bool isSearching = false;
	private float currentSearchTime;
	private int pageNumber;
	/// <summary>
	/// A page that returns fewer than this many matches is taken as the last page.
	/// </summary>
	private int pageSize = 50;

	void Awake()
	{
		// Only the first instance survives and persists across scene loads; later copies destroy
		// themselves.
		if (Instance != null)
			DestroyImmediate(gameObject);
		else
		{
			singleton = this;
			DontDestroyOnLoad(this);

			// The name doubles as the listing filter, so only games built with the same major and
			// minor version find each other, e.g. version 1.4 gives "color1.4".
			matchName = "color" + Common.BundleVersion.Major + "." + Common.BundleVersion.Minor;
		}
	}

	public void StartMatchmaking(MatchCallback onServerStartMatch, MatchCallback onOpponentSurrender)
	{
		OnServerMatchStart = onServerStartMatch;
        OnOpponentSurrender = onOpponentSurrender;
		StartMatchMaker();

        // Tutorial path: the timer is set to its limit but not running. When OnServerAddPlayer
        // sees the host alone, it sets isSearching, and the next Update finds 15 >= 15 and
        // switches to the bot at once.
        if (ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_TUTORIAL, 0, true) == 0)
        {
            isSearching = false;
            currentSearchTime = MaxSearchTime;
            StartHost();
        }
        else
        {
            isSearching = true;
            currentSearchTime = 0;
            pageNumber = 0;
            FindMatch();
        }
    }

	private void FindMatch()
	{
		// Lists one page of public matches whose name matches matchName; the result goes to
		// OnMatchList.
		matchMaker.ListMatches(pageNumber, pageSize, matchName, true, 0, 0, OnMatchList);
	}

	public override void OnMatchList(bool success, string extendedInfo, System.Collections.Generic.List<UnityEngine.Networking.Match.MatchInfoSnapshot> matches)
	{
		if (success)
		{
            foreach (var match in matches)
            {
                // The scan takes the first match on the page holding exactly one player, and the
                // return ends it.
                if (match.currentSize == 1)
                {
                    matchMaker.JoinMatch(match.networkId, string.Empty, string.Empty, string.Empty, 0, 0, OnMatchJoined);
                    return;
                }
            }

            // With a page size of 50, a page holding 50 matches moves the search to the next page,
            // while 49 or fewer means no open match exists, so this player creates one.
            if (matches.Count < pageSize)
            {
                matchMaker.CreateMatch(matchName, matchSize, true, string.Empty, string.Empty, string.Empty, 0, 0, OnMatchCreate);
            }
            else
            {
                pageNumber++;
                FindMatch();
            }
		}
		else
		{
			Debug.LogError("CPNetworkManager.OnMatchList(): List match failed! -> Retry");
			// A failed listing retries only while the search runs; the bot taking over or a
			// disconnect ends it.
			if (isSearching)
				FindMatch();
		}
	}

	public override void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
	{
		if (success)
		{
			// The token is stored before hosting so the match's network traffic can be authorised.
			Utility.SetAccessTokenForNetwork(matchInfo.networkId, matchInfo.accessToken);
			StartHost(matchInfo);
		}
		else
		{
			Debug.LogError("CPNetworkManager.OnCreateMatch(): Create match failed!");
            // Listing restarts from the first page, since earlier pages may have gained open
            // matches.
            pageNumber = 0;

            FindMatch();
		}
	}

	public override void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
	{
		if (success)
		{
            isSearching = false;

			// A valid token already stored for this network is kept; only a missing or invalid one
			// is replaced.
			if (!Utility.GetAccessTokenForNetwork(matchInfo.networkId).IsValid())
			{
				Utility.SetAccessTokenForNetwork(matchInfo.networkId, matchInfo.accessToken);
			}

			StartClient(matchInfo); 
		}
		else
		{
			Debug.LogError("CPNetworkManager.OnJoinMatch(): Join match failed!");
            pageNumber = 0;
            FindMatch();
		}
	}

	public override void OnClientConnect(NetworkConnection conn)
	{
        // Stops the bot timer once a connection exists.
        isSearching = false;

		PlayerInfoMessage message = new PlayerInfoMessage(ZPlayerPrefs.GetString(Keys.KEY_PLAYER_NAME, string.Empty),
				ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_ELO, 0, true));

		// The connection is marked ready before AddPlayer, which carries the message to
		// OnServerAddPlayer as its extra data.
		ClientScene.Ready(conn);
		if (!ClientScene.AddPlayer(conn, 0, message))
			Debug.LogError("Can't add player!");
	}

	public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId, NetworkReader extraMessageReader)
	{
		if (extraMessageReader != null)
		{
			var go = (GameObject)GameObject.Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
			if (NetworkServer.AddPlayerForConnection(conn, go, playerControllerId))
			{
				CPNPlayerController p = go.GetComponent<CPNPlayerController>();
				// Reads back the same message OnClientConnect sent.
				PlayerInfoMessage message = extraMessageReader.ReadMessage<PlayerInfoMessage>();
				p.NetworkName = message.Name;
				p.NetworkElo = message.Elo;

				// When the connection count reaches matchSize, the match starts. Otherwise the
				// host is still alone, and the timer resumes from its current value without being
				// reset.
				if (NetworkServer.connections.Count == matchSize)
				{
                    isSearching = false;
					if (OnServerMatchStart != null)
                    {
                        ScenesManager.Instance.analytics.sessionMultiplayerStarts += 1;
						OnServerMatchStart(this);
                    }
				}
				else
				{
                    isSearching = true;
				}
			}
			else
				Debug.LogError("Can't add player for connection!");
		}
		else
			Debug.LogError("Can't receive player info!");
	}

	public override void OnServerDisconnect(NetworkConnection conn)
	{
		// With match info, the match connection is dropped first, and only in its callback are the
		// host stopped and the opponent's departure reported. Without match info, the host stops
		// and no callback fires.
		if (matchMaker != null && matchInfo != null)
			matchMaker.DropConnection(matchInfo.networkId, matchInfo.nodeId, 0, (bool success, string extendedInfo) =>
            {
                StopHost();
                if (OnOpponentSurrender != null)
                    OnOpponentSurrender(this);
            });
        else
            StopHost();
	}

	public override void OnClientDisconnect(NetworkConnection conn)
	{
		// Read before StopClient. A ready connection means a game was in progress, so the loss
		// counts as the opponent leaving; otherwise matchmaking restarts with the same callbacks.
		bool isReady = conn.isReady;
		StopClient();

        if (isReady)
        {
            if (OnOpponentSurrender != null)
                OnOpponentSurrender(this);
        }
        else
            StartMatchmaking(OnServerMatchStart, OnOpponentSurrender);
	}

	public void Disconnect(MatchCallback disconnectCallback)
	{
        isSearching = false;

		// With no match to drop, shutdown and the callback happen immediately. Otherwise they wait
		// for DropConnection to complete.
		if (matchInfo == null)
        {
            StopClient();
            StopHost();

            if (disconnectCallback != null)
                disconnectCallback(this);
        }
		else
		    matchMaker.DropConnection(matchInfo.networkId, matchInfo.nodeId, 0, (bool success, string extendedInfo) =>
			{
                StopClient();
                StopHost();

				if (disconnectCallback != null)
					disconnectCallback(this);
			});
	}

	void ChangeGameplayToBot()
	{
		// Stops the timer so Update cannot call this a second time.
		isSearching = false;

        	// Drops the match so nobody else joins it, then stops the matchmaker once the drop
        	// completes.
        	if ((matchMaker != null) && (matchInfo != null))
			matchMaker.DropConnection(matchInfo.networkId, matchInfo.nodeId, 0, (bool success, string extendedInfo) =>
			{
				StopMatchMaker();
			});

		// The bot is a second player object spawned on the server but owned by no connection.
		var go = (GameObject)GameObject.Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
		NetworkServer.Spawn(go);
		CPNPlayerController p = go.GetComponent<CPNPlayerController>();
		p.NetworkName = BotNames.GetName();
        p.isBot = true;
		p.SetBotTrophy();

		if (OnServerMatchStart != null)
			OnServerMatchStart(this);
	}

	void Update()
	{
        if (isSearching)
		{
			currentSearchTime += Time.deltaTime;
			// The timer counts scaled frame time, so the bot arrives after 15 seconds of game
			// time.
			if (currentSearchTime >= MaxSearchTime)
				ChangeGameplayToBot();
		}
	}
}
