/*
 * Awake must run before anything reads Instance.playerData; OpenMenu adds it first for that. A new
 * player gets one zeroed star slot per level, with level, environment and rank at 1. Save creates
 * the folder if needed and overwrites the whole file, so the file always holds only the latest
 * state.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads the saved progress on Awake, or starts a new player, and writes it back on Save.
/// </summary>
public class PlayerDataController : MonoBehaviour {
	public static PlayerDataController Instance;
	public PlayerData playerData;

	static XmlSerializer serializer = new XmlSerializer (typeof (PlayerData));

	string FilePath {
		get { return Path.Combine (Application.persistentDataPath, "PlayerData.xml"); }
	}

	void Awake ()
	{
		Instance = this;
		if (File.Exists (FilePath)) {
			using (FileStream file = File.OpenRead (FilePath))
				playerData = (PlayerData)serializer.Deserialize (file);
		} else {
			playerData = new PlayerData {
				StarsList = new int [MConstants.MaxLevelNumbers],
				currentSelectLevel = 1,
				LastUnlockedLevel = 1,
				CurrentEnvironment = 1,
				Rank = 1
			};
		}
	}

	public void Save ()
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		using (FileStream file = File.Create (FilePath))
			serializer.Serialize (file, playerData);
	}
}
