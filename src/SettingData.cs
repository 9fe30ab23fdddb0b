/*
 * Loads the settings text into a key-to-value table, which the getters parse with the invariant
 * culture; LoadSettingFile must run before them.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Tuning values read from the settings text, one "KEY,value" to a line.
/// </summary>
public class SettingData
{
	private const string FILE_NAME = "Datas/Setting";
	private Dictionary<string,string> values = new Dictionary<string,string>();

	//	設定ファイル読み込み
	public void LoadSettingFile()
	{
		string[] lines = SubRoutine.GetTextResource( FILE_NAME );
		values.Clear();
		for ( int i = 0 ; i < lines.Length ; i++ ) {
			string[] strs = lines[i].Split( ',' );
			if ( strs.Length < 2 ) continue;
			// Fields past the second are ignored, and a repeated key keeps its later value.
			values[strs[0].Trim()] = strs[1].Trim();
		}
	}

	public int getInteger( string key )
	{
		return int.Parse( values[key], CultureInfo.InvariantCulture );
	}

	public float getFloat( string key )
	{
		return float.Parse( values[key], CultureInfo.InvariantCulture );
	}
}
