/*
 * Holds per-game state as one plain struct: scroll, pause and restart flags, distance counters,
 * song and difficulty choice, stage tempo and beat, song list paging, menu mode, and gallery and
 * tutorial switches.
 */
using UnityEngine;

/// <summary>
/// As a struct it is copied on assignment; WorkArea embeds one as its gw field.
/// </summary>
public struct MainWork
{
	public bool		is_scroll;
	public bool		is_restart;
	public bool		is_exitcheck;
	public bool		first_eat;
	public bool		pause_sw;
	public bool		start_sw;
	public bool		back_title;
	public double	distance;
	public double	start_distance;
	public double	TotalDistance;
	public float	MAKERANGE;
	public int		step;
	public float	scrollspeed;
	public int		gameover_type;
	public int		song_no;
	public int		difficult;
	public int		bonus_point;
	public int		bonus_time;
	public int		ChainCount;
	
	public float	stage_bpm;
	public int		stage_beat;
	public float	field_center;
	
	public int		songlist_step;
	public int		songlist_count;
	public bool		songlist_isend;
	
	public MainGame.MenuMode	mode;
	public bool		bInitialize;
	
	public int		gallery_level;
	public bool		gallery_sw;
	
	public string	BackScene;
	
	public bool		tutorial_sw;
	
	public bool		system_pause;
};
