/*
 * Static helpers that copy one entry of a parsed JSON object into a caller's variable by ref, as
 * an int, a float or a list of ints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Each Read leaves value unchanged when the key is missing, so callers pass their default in.
// A missing key passed as required is logged.
public class JsonUtil
{
    public static void ReadInt(Dictionary<string, object> json, ref int value, string key, bool required = false)
    {
        object jsonValue;
        if (json.TryGetValue(key, out jsonValue))
        {
            // Convert.ToInt32 rounds a double to the nearest even integer, so 2.5 gives 2, and it
            // throws for a non-numeric string.
            value = Convert.ToInt32(jsonValue);
        }
        else if (required)
        {
            Debug.LogError("JsonUtil: missing key " + key);
        }
    }

    public static void ReadFloat(Dictionary<string, object> json, ref float value, string key, bool required = false)
    {
        object jsonValue;
        if (json.TryGetValue(key, out jsonValue))
        {
            value = Convert.ToSingle(jsonValue);
        }
        else if (required)
        {
            Debug.LogError("JsonUtil: missing key " + key);
        }
    }

    public static void ReadList(Dictionary<string, object> json, ref List<int> value, string key)
    {
        object jsonValue;
        if (json.TryGetValue(key, out jsonValue))
        {
            // Items are appended to the list the caller passes, which is not cleared first; the
            // entry must be a List<object>, as MiniJSON gives for an array.
            foreach (object item in (List<object>)jsonValue)
            {
                value.Add(Convert.ToInt32(item));
            }
        }
    }
}
