/*
 * Static helpers read and write single values in Unity's PlayerPrefs, and the class also holds the
 * key strings and counts used when storing them. The load methods write the given default when the
 * key is absent, so the first default used for a key becomes its stored value. Clear wipes every
 * PlayerPrefs key and resets Game.haveCheckPoint.
 */
using UnityEngine;

public class Storage {
	/// <summary>
	/// On first run, loadFloat("volume", 0.5f) stores and returns 0.5. A later loadFloat("volume",
	/// 1f) still returns 0.5, because the default applies only while the key is missing.
	/// </summary>
	public static float loadFloat(string key, float defaultValue) {
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetFloat(key, defaultValue);
		}
		
		return PlayerPrefs.GetFloat(key);
	}

	public static int loadInt(string key, int defaultValue) {
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, defaultValue);
		}
		
		return PlayerPrefs.GetInt(key);
	}

	public static string loadString(string key, string defaultValue) {
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetString(key, defaultValue);
		}
		
		return PlayerPrefs.GetString(key);
	}
	
	/// <summary>
	/// The save methods only set the value in PlayerPrefs. Nothing here calls PlayerPrefs.Save, so
	/// writing to disk is left to Unity.
	/// </summary>
	public static void saveFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);		
	}

	public static void saveInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);		
	}

	public static void saveString(string key, string value) {
		PlayerPrefs.SetString(key, value);		
	}
	
	/// <summary>
	/// DeleteAll removes every key in the app's PlayerPrefs, not only those named below, so values
	/// stored under any other key are lost as well.
	/// </summary>
	public static void Clear() {
		PlayerPrefs.DeleteAll();
		Game.haveCheckPoint = false;
	}
	
	/// <summary>
	/// Equals the number of ID_WIN_ACHIEVEMENT fields, 01 through 69.
	/// </summary>
	public const int NUM_ACHIEVEMENT = 69;
	public const int NUM_UNLOCKABLES = 8;
	 
	/// <summary>
	/// The ranks run consecutively from 0, so they can index a three-element array in bronze,
	/// silver, gold order.
	/// </summary>
	public const int RANK_BRONZE = 0;
	public const int RANK_SILVER = 1;
	public const int RANK_GOLD = 2;

	/// <summary>
	/// These IDs are the literal PlayerPrefs keys. They are static but neither readonly nor const,
	/// so any code can reassign them at runtime. Changing a string value makes data saved under the
	/// old key unreachable through that field.
	/// </summary>
	public static string ID_TEST = "test";

	/// <summary>
	/// Field suffixes are zero-padded but the keys are not. For i from 1 to NUM_ACHIEVEMENT, the
	/// key "achv_" + i equals the matching field; for example, 7 gives "achv_7", the value of
	/// ID_WIN_ACHIEVEMENT_07.
	/// </summary>
	public static string ID_WIN_ACHIEVEMENT_01 = "achv_1";
	public static string ID_WIN_ACHIEVEMENT_02 = "achv_2";
	public static string ID_WIN_ACHIEVEMENT_03 = "achv_3";
	public static string ID_WIN_ACHIEVEMENT_04 = "achv_4";
	public static string ID_WIN_ACHIEVEMENT_05 = "achv_5";
	public static string ID_WIN_ACHIEVEMENT_06 = "achv_6";
	public static string ID_WIN_ACHIEVEMENT_07 = "achv_7";
	public static string ID_WIN_ACHIEVEMENT_08 = "achv_8";
	public static string ID_WIN_ACHIEVEMENT_09 = "achv_9";
	public static string ID_WIN_ACHIEVEMENT_10 = "achv_10";
	public static string ID_WIN_ACHIEVEMENT_11 = "achv_11";
	public static string ID_WIN_ACHIEVEMENT_12 = "achv_12";
	public static string ID_WIN_ACHIEVEMENT_13 = "achv_13";
	public static string ID_WIN_ACHIEVEMENT_14 = "achv_14";
	public static string ID_WIN_ACHIEVEMENT_15 = "achv_15";
	public static string ID_WIN_ACHIEVEMENT_16 = "achv_16";
	public static string ID_WIN_ACHIEVEMENT_17 = "achv_17";
	public static string ID_WIN_ACHIEVEMENT_18 = "achv_18";
	public static string ID_WIN_ACHIEVEMENT_19 = "achv_19";
	public static string ID_WIN_ACHIEVEMENT_20 = "achv_20";
	public static string ID_WIN_ACHIEVEMENT_21 = "achv_21";
	public static string ID_WIN_ACHIEVEMENT_22 = "achv_22";
	public static string ID_WIN_ACHIEVEMENT_23 = "achv_23";
	public static string ID_WIN_ACHIEVEMENT_24 = "achv_24";
	public static string ID_WIN_ACHIEVEMENT_25 = "achv_25";
	public static string ID_WIN_ACHIEVEMENT_26 = "achv_26";
	public static string ID_WIN_ACHIEVEMENT_27 = "achv_27";
	public static string ID_WIN_ACHIEVEMENT_28 = "achv_28";
	public static string ID_WIN_ACHIEVEMENT_29 = "achv_29";
	public static string ID_WIN_ACHIEVEMENT_30 = "achv_30";
	public static string ID_WIN_ACHIEVEMENT_31 = "achv_31";
	public static string ID_WIN_ACHIEVEMENT_32 = "achv_32";
	public static string ID_WIN_ACHIEVEMENT_33 = "achv_33";
	public static string ID_WIN_ACHIEVEMENT_34 = "achv_34";
	public static string ID_WIN_ACHIEVEMENT_35 = "achv_35";
	public static string ID_WIN_ACHIEVEMENT_36 = "achv_36";
	public static string ID_WIN_ACHIEVEMENT_37 = "achv_37";
	public static string ID_WIN_ACHIEVEMENT_38 = "achv_38";
	public static string ID_WIN_ACHIEVEMENT_39 = "achv_39";
	public static string ID_WIN_ACHIEVEMENT_40 = "achv_40";
	public static string ID_WIN_ACHIEVEMENT_41 = "achv_41";
	public static string ID_WIN_ACHIEVEMENT_42 = "achv_42";
	public static string ID_WIN_ACHIEVEMENT_43 = "achv_43";
	public static string ID_WIN_ACHIEVEMENT_44 = "achv_44";
	public static string ID_WIN_ACHIEVEMENT_45 = "achv_45";
	public static string ID_WIN_ACHIEVEMENT_46 = "achv_46";
	public static string ID_WIN_ACHIEVEMENT_47 = "achv_47";
	public static string ID_WIN_ACHIEVEMENT_48 = "achv_48";
	public static string ID_WIN_ACHIEVEMENT_49 = "achv_49";
	public static string ID_WIN_ACHIEVEMENT_50 = "achv_50";
	public static string ID_WIN_ACHIEVEMENT_51 = "achv_51";
	public static string ID_WIN_ACHIEVEMENT_52 = "achv_52";
	public static string ID_WIN_ACHIEVEMENT_53 = "achv_53";
	public static string ID_WIN_ACHIEVEMENT_54 = "achv_54";
	public static string ID_WIN_ACHIEVEMENT_55 = "achv_55";
	public static string ID_WIN_ACHIEVEMENT_56 = "achv_56";
	public static string ID_WIN_ACHIEVEMENT_57 = "achv_57";
	public static string ID_WIN_ACHIEVEMENT_58 = "achv_58";
	public static string ID_WIN_ACHIEVEMENT_59 = "achv_59";
	public static string ID_WIN_ACHIEVEMENT_60 = "achv_60";
	public static string ID_WIN_ACHIEVEMENT_61 = "achv_61";
	public static string ID_WIN_ACHIEVEMENT_62 = "achv_62";
	public static string ID_WIN_ACHIEVEMENT_63 = "achv_63";
	public static string ID_WIN_ACHIEVEMENT_64 = "achv_64";
	public static string ID_WIN_ACHIEVEMENT_65 = "achv_65";
	public static string ID_WIN_ACHIEVEMENT_66 = "achv_66";
	public static string ID_WIN_ACHIEVEMENT_67 = "achv_67";
	public static string ID_WIN_ACHIEVEMENT_68 = "achv_68";
	public static string ID_WIN_ACHIEVEMENT_69 = "achv_69";
	
	public static string ID_CHECK_POINT_REACHED = "checkPointReached";
	
	/// <summary>
	/// The stat keys mix naming styles ("times_played" beside camelCase) and do not always match
	/// their field names letter for letter, as with "smakJackalCounter" or "scorpionsCounter".
	/// PlayerPrefs keys must match exactly, so refer to them through these fields rather than
	/// retyping the strings.
	/// </summary>
	public static string ID_STAT_MICE_COUNTER= "miceCounter";
	public static string ID_STAT_SCORPION_COUNTER= "scorpionsCounter";
	public static string ID_STAT_SNAKE_COUNTER = "snakeCounter";
	public static string ID_STAT_COBRA_COUNTER = "cobraCounter";
	public static string ID_STAT_SMACK_JACKAL_COUNTER = "smakJackalCounter";
	public static string ID_STAT_CATCH_EAGLE_COUNTER = "catchEagleCounter";
	public static string ID_STAT_LARVAS_COUNTER = "larvasCounter";
	public static string ID_STAT_GET_OUT_THORN_COUNTER = "getOutThornCounter";
	public static string ID_STAT_NOT_GET_OUT_THORN_COUNTER = "notGetOutThornCounter";
	public static string ID_STAT_TIMES_PLAYED = "times_played";
	public static string ID_STAT_TOTAL_CONSECUTIVE_BONUS_MICE = "totalConsecutiveBonusMice";
	public static string ID_STAT_TOTAL_BONUS_MICE = "totalBonusMice";
	
}
