/*
 * Keeps one object alive across scene loads that holds the last run's score, plays background
 * music from its AudioSource, and stores the best score and coin count in a binary file under the
 * persistent data path. Each save method first reads the other stored value and then rewrites
 * both, so the file holds the best score followed by the coins.
 */
using UnityEngine;
using System.IO;

public class DataControl : MonoBehaviour {

	/// <summary>
	/// The first instance to wake sets this field; copies that wake later in other scenes destroy
	/// themselves, so other scripts reach the survivor through it.
	/// </summary>
	public static DataControl dataControl;
	private int latestScore;
	private AudioSource source;
	private int isMusicOn;

	public int LatestScore {
		get {
			return latestScore;
		}
		set {
			latestScore = value;
		}
	}

	// Use this for initialization
	void Awake () {
		if (dataControl == null) {
			DontDestroyOnLoad (gameObject);
			dataControl = this;
		} else if (dataControl != this) {
			Destroy (gameObject);
		}
		source = GetComponent<AudioSource> ();
	}

	void Start() {
		// A missing "music" key counts as on and is stored as 1, while a stored 0 leaves the music
		// stopped.
		if (PlayerPrefs.HasKey ("music") == false) {
			PlayerPrefs.SetInt ("music", 1);
			dataControl.PlayMusic ();
		}
		else if (PlayerPrefs.GetInt ("music") == 1) {
			dataControl.PlayMusic ();
			Debug.Log ("m");
		}
	}

	public void SaveBestScore(int score) {
		PlayerData data = new PlayerData ();
		data.bestScore = score;
		// This is read before the file is opened for writing, so the stored coin count survives
		// the rewrite.
		data.coins = LoadCoins ();
		// OpenOrCreate writes from byte 0, so a score of 42 with 7 coins becomes the little-endian
		// bytes 2A 00 00 00 07 00 00 00.
		FileStream file = File.Open (Application.persistentDataPath + "/droppybirds.dat", FileMode.OpenOrCreate);

		BinaryWriter writer = new BinaryWriter (file);
		writer.Write (data.bestScore);
		writer.Write (data.coins);
		writer.Flush ();
		file.Close ();
	}

	public void SaveCoins(int coins) {
		PlayerData data = new PlayerData ();
		data.coins = coins;
		data.bestScore = LoadBestScore ();
		FileStream file = File.Open (Application.persistentDataPath + "/droppybirds.dat", FileMode.OpenOrCreate);

		BinaryWriter writer = new BinaryWriter (file);
		writer.Write (data.bestScore);
		writer.Write (data.coins);
		writer.Flush ();
		file.Close ();
	}

	public int LoadBestScore() {
		if (File.Exists (Application.persistentDataPath + "/droppybirds.dat")) {
			FileStream file = File.Open (Application.persistentDataPath + "/droppybirds.dat", FileMode.Open);

			BinaryReader reader = new BinaryReader (file);
			PlayerData data = new PlayerData ();
			// Both values are read in the order they were written, and a file shorter than eight
			// bytes makes ReadInt32 throw.
			data.bestScore = reader.ReadInt32 ();
			data.coins = reader.ReadInt32 ();
			file.Close ();

			return data.bestScore;
		}
		// When no file exists yet, the best score is 0, as in LoadCoins.
		return 0;
	}

	public int LoadCoins() {
		if (File.Exists (Application.persistentDataPath + "/droppybirds.dat")) {
			FileStream file = File.Open (Application.persistentDataPath + "/droppybirds.dat", FileMode.Open);

			BinaryReader reader = new BinaryReader (file);
			PlayerData data = new PlayerData ();
			data.bestScore = reader.ReadInt32 ();
			data.coins = reader.ReadInt32 ();
			file.Close ();

			return data.coins;
		}
		return 0;
	}

	public void PauseMusic() {
		source.Pause ();
	}

	public void PlayMusic() {
		// Playing only when nothing is playing keeps a call made while the music runs from
		// restarting the clip.
		if (!source.isPlaying) {
			source.Play ();
		}
	}
}

[System.Serializable]
class PlayerData {
	public int bestScore;
	public int coins;
}
