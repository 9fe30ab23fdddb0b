using System;

/// <summary>
/// The save data. song_unlock holds per song the best rank of each difficulty in bits 0-11, the
/// open flags in bits 12-14 and the leaderboard flags in bits 16-18; the slot after the songs is
/// the language.
/// </summary>
[Serializable]
public class GameData
{
	//	解禁状態とランク
	public int[] song_unlock = new int[BackupControl.MAX_SONG+1];
	//	ハイスコア [曲][難易度]
	public int[][] score = new int[BackupControl.MAX_SONG][];
	//	未送信の実績
	public bool[] achievement = new bool[14];
	//	ギャラリー
	public bool[] gallery = new bool[3];
	//	オプション
	public byte bgm_volume = 4;
	public byte se_volume = 4;
	public byte judge_pos = 2;
	//	チュートリアル済み
	public bool tutorial_sw;
	//	未送信のスコア
	public int lead_score;
	public byte lead_diff = 3;
	public byte lead_song;
	//	購入済みの商品ID
	public System.Collections.Generic.List<string> purchased = new System.Collections.Generic.List<string>();

	public GameData()
	{
		for ( int i = 0 ; i < BackupControl.MAX_SONG ; i++ ) {
			score[i] = new int[3];
			// ストーリーモードはイージーを解放
			if ( i < 6 ) song_unlock[i] = 4096;
		}
		song_unlock[BackupControl.LANGUAGE] = -1;
	}
}
