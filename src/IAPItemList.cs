/*
 * Defines a store item record and a fixed catalogue of six items in two language copies, choosing
 * between them by asking the Android side for the device locale. GetIAPItems creates a Java class
 * handle, calls its static GetLocale, and returns the Japanese set only for the exact string "JP",
 * otherwise the English set. Both arrays hold the same product ids in the same order, so a
 * position means the same product in either language.
 */
using UnityEngine;

public class IAPItem
{
    public string	product_id;
    public string	title;
    public string	description;
    public string	price_text;
	public int		price;
	public int		index;

    /// <summary>
    /// The default leaves every string empty, price zero and index -1, the same index every
    /// catalogue entry below passes.
    /// </summary>
    public IAPItem()
    {
        product_id = string.Empty;
        title = string.Empty;
        description = string.Empty;
        price_text = string.Empty;
		price = 0;
        index = -1;
    }

    public IAPItem(string pr,string ti,string de,string pi,int pc,int id)
    {
        product_id = pr;
        title = ti;
        description = de;
        price_text = pi;
		price = pc;
        index = id;
    }
}

public class IAPItemList
{
	public IAPItemList()
	{
	}
    
	/// <summary>
	/// price_text is display text ("???" or "FREE") while price holds the number, which is 0 for
	/// the two free entries.
	/// </summary>
	public static IAPItem IAP_chara01J = new IAPItem("001_ob", "ウロボロス", "プレイヤーキャラクター", "???", 200, -1);
	public static IAPItem IAP_music08J = new IAPItem("music_hz01", "Gluttony FangⅡ", "「ハザマ」の戦闘曲", "???", 100, -1);
	public static IAPItem IAP_music07J = new IAPItem("music_jn01", "Lust SinⅡ", "「ジン＝キサラギ」の戦闘曲", "FREE", 0, -1);
	public static IAPItem IAP_music06J = new IAPItem("100_tb01", "Condemnation WingsⅡ", "「ツバキ＝ヤヨイ」の戦闘曲", "FREE", 0, -1);
	public static IAPItem IAP_music09J = new IAPItem("101_tg01", "MOTOR HEADⅡ", "「テイガー」の戦闘曲", "???", 100, -1);
	public static IAPItem IAP_music10J = new IAPItem("102_lc01", "Oriental FlowerⅡ", "「ライチ＝フェイ＝リン」の戦闘曲", "???", 100, -1);

	public static IAPItem IAP_chara01E = new IAPItem("001_ob", "Ouroboros", "Playable character", "???", 200, -1);
	public static IAPItem IAP_music08E = new IAPItem("music_hz01", "Gluttony FangⅡ", "Hazama Battle Theme", "???", 100, -1);
	public static IAPItem IAP_music07E = new IAPItem("music_jn01", "Lust SinⅡ", "Jin Kisaragi Battle Theme", "FREE", 0, -1);
	public static IAPItem IAP_music06E = new IAPItem("100_tb01", "Condemnation WingsⅡ", "Tsubaki Yayoi Battle Theme", "FREE", 0, -1);
	public static IAPItem IAP_music09E = new IAPItem("101_tg01", "MOTOR HEADⅡ", "Tager Battle Theme", "???", 100, -1);
	public static IAPItem IAP_music10E = new IAPItem("102_lc01", "Oriental FlowerⅡ", "Litchi Faye-Ling Battle Theme", "???", 100, -1);

	public IAPItem[] GetIAPItems()
	{
		// Works only in an Android player, since the locale comes through AndroidJavaClass.
		AndroidJavaClass javaSub = new AndroidJavaClass("app.inspire.javasub.JavaSubRoutine");
		string locale = javaSub.CallStatic<string>("GetLocale");

		// The comparison is exact and case-sensitive, so any other value, null included, falls
		// through to the English list.
		if (locale == "JP") {
			// The array holds the shared static instances, so a caller that edits an item changes
			// it for every later call.
			return new[] { IAP_chara01J, IAP_music09J, IAP_music10J, IAP_music06J, IAP_music08J, IAP_music07J };
		}
		return new[]{ IAP_chara01E, IAP_music09E, IAP_music10E, IAP_music06E, IAP_music08E, IAP_music07E };
	}
}
