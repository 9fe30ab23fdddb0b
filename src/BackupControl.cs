using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Keeps the settings and the save data on the system object. The save is read in Awake and
/// written whole by Save.
/// </summary>
public class BackupControl : MonoBehaviour
{
	//	ストーリー6曲＋コンテニュー1曲
	public const int MAX_SONG = 7;
	//	song_unlockの言語の位置
	public const int LANGUAGE = MAX_SONG;

	private const string FILE_NAME = "gamedata.xml";

	public SettingData setting;
	public GameData gamedata;

	void Awake()
	{
		setting = new SettingData();
		setting.LoadSettingFile();
		gamedata = Load();
	}

	//	読めなければ新規データ
	GameData Load()
	{
		string path = Application.persistentDataPath + "/" + FILE_NAME;
		if ( !File.Exists( path ) ) {
			return new GameData();
		}
		try {
			using ( FileStream fs = new FileStream( path, FileMode.Open, FileAccess.Read ) ) {
				XmlSerializer xs = new XmlSerializer( typeof(GameData) );
				return (GameData)xs.Deserialize( fs );
			}
		}
		catch ( Exception e ) {
			Debug.Log( "Load Error : " + e.Message );
			return new GameData();
		}
	}

	public void Save()
	{
		string path = Application.persistentDataPath + "/" + FILE_NAME;
		XmlSerializer xs = new XmlSerializer( typeof(GameData) );
		using ( FileStream fs = new FileStream( path, FileMode.Create ) ) {
			xs.Serialize( fs, gamedata );
		}
	}
}
