/*
 * Static state shared by the button scripts and other components: window flags polled each frame,
 * the 17 by 17 grid of cell objects and its placement, the player profile and the sound player. It
 * loads the levels and mult text resources into lists and starts a network thread once. It also
 * posts the profile to the rating server, parses the reply into key-value records and recomputes
 * maxScores under lockNewRating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Threading;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

public static class Data {
	public static int sizeX = 17;
	public static int sizeY = 17;
	
	public static int moveX;
	public static int moveY;
	
	static Thread threadNet;
	
	public static int minX;
	public static int maxX;
	public static int minY;
	public static int maxY;
	
	public static int test = 0;
	
	public static GameObject[,] map = new GameObject[sizeX,sizeY];
	
	public static float cellSize = 0.32f;
	/// <summary>
	/// The origin sits 8 cells (2.56 units) left of zero in x and 2.61 below zero in y; 8 is also
	/// the value of center, 17/2.
	/// </summary>
	public static float mapX = -8f * cellSize;
	public static float mapY = -8f * cellSize - 0.05f;
	
	public static int centerX = sizeX/2;
	public static int centerY = sizeX/2;
	
	public static int center = sizeX/2;
	
	public static EGameMode mode = EGameMode.normal;
	public static bool isRotate = false;
	public static bool isBoost = false;
	
	public static List<ulong> levels = new List<ulong>();
	public static List<float> multy = new List<float>();
	
	public static bool switchMusic = false;
	
	public static bool gameWindow  = false;
	
	public static Profile player = null;
	
	static NetGame netGame = new NetGame();
	public static bool isSendRating = true;
	/// <summary>
	/// Where SendRating posts the profile; a host may point it elsewhere.
	/// </summary>
	public static string ratingUrl = "http://203.0.113.10/matchtron.php";
		
	public static List<Dictionary<string, string>> rating = new List<Dictionary<string, string>>();
	
	public static bool lockNewRating = false;
	public static List<Dictionary<string, string>> new_rating = new List<Dictionary<string, string>>();
	
	public static bool leadWindow = false;
	
	public static int visualScore = 0;
	
	public static bool optionWindow = false;
	
	public static bool changeNameWindow = false;
	
	public static bool changeNameWindowFirst = false;
	public static string editName = string.Empty;
	
	public static bool randomCubes = false;
	
	public static bool exitGame = false;
	
	public static Sounds sounds = null;
	
	public static int maxScores = 0;
	public static bool playHighScore = false;
	
	public static int countWave = 0;
	public static bool danger = false;
	
	/// <summary>
	/// Every line must parse as an unsigned integer; an empty or non-numeric line makes ulong.Parse
	/// throw and stops loading. Clearing the list first keeps repeat calls from duplicating
	/// entries.
	/// </summary>
	public static void LoadLevels() {
		levels.Clear();		
		TextAsset txt = Resources.Load ("levels") as TextAsset;		
		StringReader sr = new StringReader(txt.text);
		while (true){
			string line = sr.ReadLine();
			if (line != null) {
				levels.Add(ulong.Parse(line));
			} else {
				break;
			}
		}
		Debug.Log("levels = "+levels.Count);
	}
	
	public static void LoadMulty() {
		multy.Clear();		
		TextAsset txt = Resources.Load ("mult") as TextAsset;		
		StringReader sr = new StringReader(txt.text);
		while (true){
			string line = sr.ReadLine();
			if (line != null) {
				// Each line must contain a '.', or parts[1] throws. The part after the dot is read
				// as hundredths, so 1.25 gives 1.25 and 1.5 gives 1.05.
				string[] parts = line.Split(new char[] { '.' });
				int whole = int.Parse(parts[0]);
				int fraction = int.Parse(parts[1]);
				float mult = whole + fraction / 100f;
				multy.Add(mult);
			} else {
				break;
			}
		}
	}
	
	public static void InitNetGame() {
		// The null check makes repeated calls start the network thread only once.
		if (threadNet == null) {
			threadNet = new Thread(new ThreadStart(netGame.Run));
			threadNet.Start();
		}
	}
	
	/// <summary>
	/// Blocks until the server replies; request exceptions propagate to the caller before
	/// new_rating is touched. Requires player to be set.
	/// </summary>
	public static void SendRating() {
		
		Debug.Log("start send");
		var request = (HttpWebRequest)WebRequest.Create(ratingUrl);
		request.ContentType = "application/x-www-form-urlencoded";
			request.Method = "POST";

		// The name is URL encoded, so & = + in it stay part of the name.
		string postData = string.Format("uid={0}&name={1}&score={2}&level={3}&screen_width={4}&screen_height={5}&device_model={6}&device_type={7}&operating_system={8}",  player.uid, Uri.EscapeDataString(player.name), player.score, player.level, player.screenX, player.screenY, player.deviceModel, player.deviceType, player.operatingSystem);
		
		var data = Encoding.UTF8.GetBytes(postData);

		request.ContentLength = data.Length;

		using (var stream = request.GetRequestStream()) {
			stream.Write(data, 0, data.Length);
			stream.Close();
		}

		var response = (HttpWebResponse)request.GetResponse ();

		var response_stream = response.GetResponseStream ();
		var reader = new StreamReader (response_stream, Encoding.ASCII);
		string res = reader.ReadToEnd ();
		reader.Close ();
		response.Close ();
		
		Debug.Log ("rating = "+res);
		
		List<Dictionary<string, string>> tempRating = ParseJson(res);
		lockNewRating = true;
		new_rating = tempRating;
		UpdateNewMaxScores();
		lockNewRating = false;
	}
	
	static List<Dictionary<string, string>> ParseJson(string res) {
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		// Splitting on both braces yields the text between and around objects, so each segment
		// becomes a dictionary, including segments with no pairs.
		string[] objects = res.Split(new char[] { '{', '}' });
		for(int i = 0; i < objects.Length; i++){
			Dictionary<string, string> part = new Dictionary<string, string>();
			string[] pairs = objects[i].Split(new char[] { ',' });
			for (int j = 0; j < pairs.Length; j++) {
				// Pairs whose text splits into other than two pieces, such as a value containing a
				// colon, are skipped. A repeated key within one object makes Add throw.
				string[] keyValue = pairs[j].Split(new char[] { ':' });
				if (keyValue.Length == 2) {
					string key = keyValue[0].Trim(new char[]{'"'});
					string value = keyValue[1].Trim(new char[]{'"'}); 
					key = DecodeEncodedNonAsciiCharacters(key);
					value = DecodeEncodedNonAsciiCharacters(value);
					part.Add(key, value);
				}
			}
			list.Add(part);
		}
		return list;
	}
	
	 static string DecodeEncodedNonAsciiCharacters( string value ) {
 		// Only lowercase hex digits match. Substring(2) drops the backslash and u, so
 		// backslash-u0041 becomes 0x41, the letter A.
 		Regex regex = new Regex(@"\\[uU]([0-9a-f]{4})");
     	return regex.Replace( value, MatchEvaluator );
	}
	 
	static string MatchEvaluator(Match match) {
		return ((char)Int32.Parse(match.Value.Substring(2), System.Globalization.NumberStyles.HexNumber)).ToString();
	}
	
	static void UpdateNewMaxScores() {
		// flagPlace carries across entries and records. A flag key sets it to that number and a
		// place key sets it to 1. Each score seen while it is 1 overwrites maxScores, so the last
		// such score in enumeration order wins.
		int flagPlace = 0;
		for (int j = 0; j < new_rating.Count; j++) {
			foreach (KeyValuePair<string, string> entry in new_rating[j]) {
				if (entry.Key == "flag") {
					flagPlace = int.Parse(entry.Value);
				} else if (entry.Key == "place") {
					flagPlace = 1;
				}
				if ((flagPlace == 1) & (entry.Key == "score")) {
					maxScores = int.Parse(entry.Value);
				}
			}
		}
	}
	
	public static void SetNewName() {
		// Names shorter than three characters, including an empty edit, become Player. Saving and
		// re-flagging the rating send happen only when the name actually changes.
		if (editName.Length < 3) editName = "Player";
		if (player.name != editName) {
			player.name = editName;
			player.Save();
			isSendRating = true;
		}
	}
}
