/*
 * Stores values in PlayerPrefs along with a checksum, so a read returns a value only while it
 * still matches what this class wrote. Each setter writes the plain value under the key and then
 * calls SaveEncryption. That call picks one of the keys strings at random and stores an MD5 of
 * key, type, privateKey, that string and the value under key_checksum, plus the chosen index under
 * key_used_key and the type under key_type. Getters and HasKey rebuild the same string and compare
 * it with the stored checksum; on a mismatch the getters return the default.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class EncryptedPlayerPrefs
{

    // private key (Must be the same on all system)
    private static string privateKey = "PRIVATE_KEY_PLACEHOLDER";

    /// <summary>
    /// Runs during static initialization; keys has no initializer of its own, so the array filled
    /// by InitializeKeys is not overwritten afterwards.
    /// </summary>
    public static bool keysInitialized = InitializeKeys();

    public static string[] keys;
    
    public EncryptedPlayerPrefs()
    {

    }

    public static bool InitializeKeys()
    {
        keys = new string[10];
        keys[0] = "KEY_0_PLACEHOLDER";
        keys[1] = "KEY_1_PLACEHOLDER";
        keys[2] = "KEY_2_PLACEHOLDER";
        keys[3] = "KEY_3_PLACEHOLDER";
        keys[4] = "KEY_4_PLACEHOLDER";
        keys[5] = "KEY_5_PLACEHOLDER";
        keys[6] = "KEY_6_PLACEHOLDER";
        keys[7] = "KEY_7_PLACEHOLDER";
        keys[8] = "KEY_8_PLACEHOLDER";
        keys[9] = "KEY_9_PLACEHOLDER";

        return true;
    }

    public static void Init()
    {

    }

    /// <summary>
    /// Returns the hash as 32 lowercase hex characters, two per byte, with a leading zero for bytes
    /// below 16.
    /// </summary>
    public static string Md5(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        Byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
        byte[] hashBytes = csp.ComputeHash(bytes);

        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    public static void SaveEncryption(string key, string type, string value)
    {
        // Random.value can be exactly 1, which gives 10 for ten keys, and the next line clamps
        // that to 9; for 0.37 the index is floor(3.7) = 3.
        int random = (int)Mathf.Floor(UnityEngine.Random.value * keys.Length);
        if (random >= keys.Length) { random = keys.Length - 1; }
        string select = keys[random];
        
        // The order of fields and underscores must match CheckEncryption exactly, or no stored
        // value will verify.
        string checksum = Md5(key + "_" + type + "_" + privateKey + "_" + select + "_" + value);

        // Only the companion entries are written here; each setter has already stored the value
        // itself.
        PlayerPrefs.SetString(key + "_checksum", checksum);
        PlayerPrefs.SetInt(key + "_used_key", random);
        PlayerPrefs.SetString(key + "_type", type);
    }

    public static bool CheckEncryption(string key, string type, string value)
    {
        // A missing "_used_key" reads as 0, so a value with no stored index is checked against
        // keys[0]; an index edited outside the keys fails the check.
        int random = PlayerPrefs.GetInt(key + "_used_key");
        if (random < 0 || random >= keys.Length) { return false; }
        string select = keys[random];

        string checksum = Md5(key + "_" + type + "_" + privateKey + "_" + select + "_" + value);
        
        if (!PlayerPrefs.HasKey(key + "_checksum"))
        {
            return false;
        }

        string prefs_checksum = PlayerPrefs.GetString(key + "_checksum");

        return prefs_checksum == checksum;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        SaveEncryption(key, "int", value.ToString());
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        // Only the value times 1000, rounded down, is checksummed, so 1.2345 is checked as 1234;
        // GetFloat and getValue must build the same form.
        SaveEncryption(key, "float", Mathf.Floor(value * 1000).ToString());
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        SaveEncryption(key, "string", value);
    }

    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static float GetFloat(string key)
    {
        return GetFloat(key, 0);
    }

    public static string GetString(string key)
    {
        return GetString(key, String.Empty);
    }

    public static int GetInt(string key, int defaultValue)
    {
        // A missing key reads as 0, but with no stored checksum the check fails and the default is
        // returned.
        int value = PlayerPrefs.GetInt(key);
        if (!CheckEncryption(key, "int", value.ToString()))
        {
            return defaultValue;
        }
        return value;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float value = PlayerPrefs.GetFloat(key);
        if (!CheckEncryption(key, "float", Mathf.Floor(value * 1000).ToString()))
        {
            return defaultValue;
        }
        return value;
    }

    public static string GetString(string key, string defaultValue)
    {
        string value = PlayerPrefs.GetString(key);
        if (!CheckEncryption(key, "string", value))
        {
            return defaultValue;
        }
        return value;
    }

    private static string getValue(string key, string type)
    {
        if (type == "string")
        {
             return PlayerPrefs.GetString(key);
        }
        
        if (type == "int")
        {
            int value = PlayerPrefs.GetInt(key);
            return value.ToString();
        }

        if (type == "float")
        {
            float value = PlayerPrefs.GetFloat(key);
            return Mathf.Floor(value * 1000).ToString();
        }

        return String.Empty;
    }

    public static bool HasKey(string key)
    {
        if (!PlayerPrefs.HasKey(key)) {
            return false;
        }

        // The stored type decides how the value is read back; a missing or unknown type gives an
        // empty string, which is still compared with the checksum.
        string type = PlayerPrefs.GetString(key + "_type");
        string value = getValue(key, type);

        if (!CheckEncryption(key, type, value)) {
            return false;
        }

        return true;
    }

    public static void DeleteKey(string key)
    {
        // Removes the value and all three companion entries, so none of them is left over to
        // verify a later write.
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(key + "_checksum");
        PlayerPrefs.DeleteKey(key + "_used_key");
        PlayerPrefs.DeleteKey(key + "_type");
    }


}
