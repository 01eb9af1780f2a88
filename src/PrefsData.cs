/*
 * Persists settings in PlayerPrefs by storing every value as a string, including numbers,
 * booleans, key codes and comma-joined lists, and reads them back into ref parameters. Each Read
 * method leaves its argument untouched when the key is missing or empty, so callers set the
 * default before reading. A value that fails to parse is logged and its key deleted, so the next
 * read yields the default. B64X separately turns strings, ints and floats into Base64 after
 * XOR-ing their bytes with a repeating key; the same XOR routine reverses it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

public class PrefsData
{
    public static void ReadString(ref string param, string key)
    {
        // An empty stored string counts as absent, leaving param unchanged.
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            param = PlayerPrefs.GetString(key);
        }
    }

    public static void ReadFloat(ref float param, string key)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            try
            {
                param = float.Parse(PlayerPrefs.GetString(key));
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                // Deleting the unparsable entry makes later reads fall back to the caller's
                // default instead of failing again.
                PlayerPrefs.DeleteKey(key);
            }
        }

    }

    public static void ReadLong(ref long param, string key)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            try
            {
                param = long.Parse(PlayerPrefs.GetString(key));
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }
        }

    }

    public static void ReadInt(ref int param, string key)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            try
            {
                // Only FormatException is handled; a number outside the int range, such as
                // 3000000000, raises OverflowException to the caller.
                param = int.Parse(PlayerPrefs.GetString(key));
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }
        }

    }

    public static void ReadBool(ref bool param, string key)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            try
            {
                // bool.Parse accepts the True and False text that Write(bool) produces, ignoring
                // case.
                param = bool.Parse(PlayerPrefs.GetString(key));
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }
        }

    }

    public static void ReadKeyCode(ref KeyCode param, string key)
    {
        if (PlayerPrefs.HasKey(key) &&
            PlayerPrefs.GetString(key) != null && PlayerPrefs.GetString(key).Length > 0)
        {
            try
            {
                // Expects an enum member name as written by Write(KeyCode); an unknown name raises
                // ArgumentException and the key is removed.
                param = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(key));
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }
        }
    }

    public static void ReadList(ref List<string> param, string key)
    {
        string value = null;
        ReadString(ref value, key);
        if (value != null)
        {
            try
            {
                if (param == null)
                {
                    param = new List<string>(value.Split(','));
                }
                else
                {
                    // Existing items are kept and the stored ones appended, so reading twice into
                    // the same list duplicates them; a stored value of a,b adds two items.
                    param.AddRange(value.Split(','));
                }

            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }

        }
    }

    public static void ReadList(ref List<int> param, string key)
    {
        string value = null;
        ReadString(ref value, key);
        if (value != null)
        {
            try
            {
                var strValues = value.Split(',');
                if (param == null)
                {
                    param = new List<int>();
                }

                foreach (var strValue in strValues)
                {
                    try
                    {
                        // Entries that do not parse are skipped silently, so a stored 1,x,3 adds 1
                        // and 3 and the key is kept.
                        param.Add(int.Parse(strValue));
                    }
                    catch
                    {
                    }
                }
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                PlayerPrefs.DeleteKey(key);
            }
        }
    }

    public static void Write(List<string> list, string key)
    {
        // Elements are joined with commas and not escaped, so an element containing a comma reads
        // back as two elements.
        PlayerPrefs.SetString(key, String.Join(",", list.ToArray()));
    }

    public static void Write(List<int> list, string key)
    {
        PlayerPrefs.SetString(key, String.Join(",", list.ConvertAll(i => i.ToString()).ToArray()));
    }

    public static void Write(string value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(int value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(bool value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(float value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(long value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(KeyCode value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Write(double value, string key)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Save()
    {
        // Flushes pending changes to disk now; otherwise PlayerPrefs writes them when the
        // application quits.
        PlayerPrefs.Save();
    }
}

public static class B64X
{
    /// <summary>
    /// A new random 16-byte key is made each run, so output of EncodeString, EncodeInt or
    /// EncodeFloat decodes correctly only within the same run.
    /// </summary>
    public static byte[] Key = Guid.NewGuid().ToByteArray();


    public static string EncodeString(string value)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Key));
    }

    public static string DecodeString(string value)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Key));
    }

    /// <summary>
    /// Uses the UTF-8 bytes of the given key instead of Key, so the same key string must be passed
    /// to DecryptString.
    /// </summary>
    public static string EncryptString(string value, string key)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
    }

    public static string DecryptString(string value, string key)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
    }

    public static string EncodeInt(int value)
    {
        return Convert.ToBase64String(Encode(BitConverter.GetBytes(value), Key));
    }

    public static int DecodeInt(string value)
    {
        int result = 0;
        if (!string.IsNullOrEmpty(value))
        {
            // The first four decoded bytes form the int, in the byte order BitConverter used when
            // encoding.
            result = BitConverter.ToInt32(Encode(Convert.FromBase64String(value), Key), 0);
        }
        return result;
    }

    public static string EncodeFloat(float value)
    {
        return Convert.ToBase64String(Encode(BitConverter.GetBytes(value), Key));
    }

    public static float DecodeFloat(string value)
    {
        float result = 0.0f;
        if (!string.IsNullOrEmpty(value))
        {
            result = BitConverter.ToSingle(Encode(Convert.FromBase64String(value), Key), 0);
        }
        return result;
    }

    private static byte[] Encode(byte[] bytes, byte[] key)
    {

        var index = 0;
        // XORs with the key, repeating it every key.Length bytes; with the 16-byte Key, byte 16
        // uses key[0] again. Applying it twice with the same key restores the input, so encoding
        // and decoding share it. The array is changed in place and returned.
        for (var i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= key[index];
            if (++index == key.Length)
            {
                index = 0;
            }
        }
        return bytes;
    }


}
