// Stands in for PlayerPrefsX, the PlayerPrefs extension plugin: the bool, int and Vector2 arrays and the
// encrypted int, float and string values that SaveDataManager keeps. Each value is one string in
// PlayerPrefs under its raw key, so PlayerPrefs.HasKey and DeleteKey see it. Arrays are stored as
// "|"-separated items. An encrypted value is AES-encrypted with a key made from the password, behind a
// check made from the key, value and password; read with another password it gives the default.
// A missing key reads as 0, "", an empty array or the given default.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetBoolArray(string key, bool[] boolArray)
    {
        return SetArray(key, boolArray.Select(b => b ? "1" : "0"));
    }

    public static bool[] GetBoolArray(string key)
    {
        return GetArray(key).Select(s => s == "1").ToArray();
    }

    public static bool SetIntArray(string key, int[] intArray)
    {
        return SetArray(key, intArray.Select(i => i.ToString(CultureInfo.InvariantCulture)));
    }

    public static int[] GetIntArray(string key)
    {
        return GetArray(key).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }

    public static bool SetVector2Array(string key, Vector2[] vector2Array)
    {
        return SetArray(key, vector2Array.Select(v => Str(v.x) + "," + Str(v.y)));
    }

    public static Vector2[] GetVector2Array(string key)
    {
        return GetArray(key).Select(s => s.Split(','))
            .Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)))
            .ToArray();
    }

    public static void SetEncriptInt(string key, int value, string password)
    {
        SetEncriptString(key, value.ToString(CultureInfo.InvariantCulture), password);
    }

    public static int GetEncriptInt(string key, string password)
    {
        int value;
        return int.TryParse(GetEncriptString(key, password), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static void SetEncriptFloat(string key, float value, string password)
    {
        SetEncriptString(key, Str(value), password);
    }

    public static float GetEncriptFloat(string key, string password)
    {
        float value;
        return float.TryParse(GetEncriptString(key, password), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    public static void SetEncriptString(string key, string value, string password)
    {
        byte[] plain = Encoding.UTF8.GetBytes(value);
        byte[] payload = Check(key, plain, password).Concat(plain).ToArray();
        using (Aes aes = NewAes(key, password))
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(aes.EncryptCbc(payload, aes.IV)));
        }
    }

    public static string GetEncriptString(string key, string password)
    {
        return GetEncriptString(key, password, string.Empty);
    }

    public static string GetEncriptString(string key, string password, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        try
        {
            byte[] payload;
            using (Aes aes = NewAes(key, password))
            {
                payload = aes.DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString(key, string.Empty)), aes.IV);
            }
            byte[] plain = payload.Skip(16).ToArray();
            if (payload.Length < 16 || !payload.Take(16).SequenceEqual(Check(key, plain, password))) return defaultValue;
            return Encoding.UTF8.GetString(plain);
        }
        catch (FormatException) { return defaultValue; }
        catch (CryptographicException) { return defaultValue; }
    }

    static Aes NewAes(string key, string password)
    {
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes("key:" + password));
        aes.IV = SHA256.HashData(Encoding.UTF8.GetBytes("iv:" + key)).Take(16).ToArray();
        return aes;
    }

    static byte[] Check(string key, byte[] plain, string password)
    {
        using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(password)))
        {
            return hmac.ComputeHash(Encoding.UTF8.GetBytes(key + "\n").Concat(plain).ToArray()).Take(16).ToArray();
        }
    }

    static bool SetArray(string key, System.Collections.Generic.IEnumerable<string> items)
    {
        PlayerPrefs.SetString(key, string.Join("|", items));
        return true;
    }

    static string[] GetArray(string key)
    {
        string stored = PlayerPrefs.GetString(key, string.Empty);
        return stored.Length == 0 ? new string[0] : stored.Split('|');
    }

    static string Str(float f) => f.ToString("R", CultureInfo.InvariantCulture);
}
