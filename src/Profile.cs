using System.IO;
using UnityEngine;

/// <summary>
/// The player's profile as Data.SendRating posts it; uid, name, score and level are kept in
/// Application.persistentDataPath.
/// </summary>
public class Profile {
	public string uid = SystemInfo.deviceUniqueIdentifier;
	public string name = string.Empty;
	public int score;
	public int level;
	public int screenX = Screen.width;
	public int screenY = Screen.height;
	public string deviceModel = SystemInfo.deviceModel;
	public string deviceType = SystemInfo.deviceType.ToString();
	public string operatingSystem = SystemInfo.operatingSystem;
	
	static string FileName() {
		return Path.Combine(Application.persistentDataPath, "profile.txt");
	}
	
	public void Save() {
		File.WriteAllLines(FileName(), new string[] { uid, name, score.ToString(), level.ToString() });
	}
	
	/// <summary>
	/// The saved profile, or a new one with an empty name where none was saved.
	/// </summary>
	public static Profile Load() {
		Profile profile = new Profile();
		if (File.Exists(FileName())) {
			string[] lines = File.ReadAllLines(FileName());
			profile.uid = lines[0];
			profile.name = lines[1];
			profile.score = int.Parse(lines[2]);
			profile.level = int.Parse(lines[3]);
		}
		return profile;
	}
}
