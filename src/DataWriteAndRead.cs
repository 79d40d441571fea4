/*
 * Wraps PlayerPrefs. Long values are stored as strings and parsed back with long.Parse, so a
 * stored value that is not an integer string makes a read throw.
 */
using UnityEngine;

// 数据存档/读取
public class DataWriteAndRead : MonoBehaviour {
    #region Write （选用时自行更改）
    // PlayerPrefs存储
    public static void DataWrite(string key, long value) {
        PlayerPrefs.SetString(key, value.ToString());
    }
    public static void DataWrite(string key, string value) {
        PlayerPrefs.SetString(key, value);
    }
    #endregion
    #region Read       （选用时自行更改）
    // PlayerPrefs读取
    public static long DataRead(string key, long value) {
        // Both branches give the same result. With the key absent, GetString returns the default's
        // text, which parses back to the default.
        if (PlayerPrefs.HasKey(key)) {
            return long.Parse(PlayerPrefs.GetString(key));
        } else {
            return long.Parse(PlayerPrefs.GetString(key, value.ToString()));
        }
    }
    public static string DataRead(string key, string value) {
        if (PlayerPrefs.HasKey(key)) {
            return PlayerPrefs.GetString(key);
        } else {
            return PlayerPrefs.GetString(key, value);
        }
    }
    #endregion
}
