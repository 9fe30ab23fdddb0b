/*
 * Plain data records: song metadata, a 3x3 grid of screen positions, shared spike state, and
 * WorkArea, which bundles the spike state with the MainWork state, three timers and a prefab
 * array.
 */
using UnityEngine;

public struct SongInformation {
	public string audio_path;
	public string battle_name;
	public string song_title;
	public string time;
	public string path;
	public int stage_id;
	public int font_size;
};

public enum ScreenPosition
{
	UpperLeft,	UpperMiddle,	UpperRight,
	Left,		Middle,			Right, 
	LowerLeft,	LowerMiddle,	LowerRight,
}

public struct DeadSpikeCommonWork
{
	public int distance;
	public float angle;
	public int life;
	public int maxlife;
};

public struct WorkArea
{
	public DeadSpikeCommonWork ds;
	public MainWork gw;
	public int game_time;
	public int pause_time;
	public int start_time;
	public GameObject[] prefabs;
};
