using System;
using System.Collections.Generic;
using UnityEngine;

// Each Read leaves value unchanged when the key is missing, so callers pass their default in.
// With flag set the key is required and a missing one is logged.
public class JsonUtil
{
    public static void ReadInt(Dictionary<string, object> json, ref int value, string key, bool flag = false)
    {
        if (json != null && json.ContainsKey(key) && json[key] != null)
        {
            value = Convert.ToInt32(json[key]);
        }
        else if (flag)
        {
            Debug.LogError("JsonUtil: missing key " + key);
        }
    }

    public static void ReadFloat(Dictionary<string, object> json, ref float value, string key, bool flag = false)
    {
        if (json != null && json.ContainsKey(key) && json[key] != null)
        {
            value = Convert.ToSingle(json[key]);
        }
        else if (flag)
        {
            Debug.LogError("JsonUtil: missing key " + key);
        }
    }

    public static void ReadList(Dictionary<string, object> json, ref List<int> value, string key)
    {
        if (json != null && json.ContainsKey(key))
        {
            List<object> list = json[key] as List<object>;
            if (list != null)
            {
                if (value == null)
                {
                    value = new List<int>();
                }
                for (int i = 0; i < list.Count; i++)
                {
                    value.Add(Convert.ToInt32(list[i]));
                }
            }
        }
    }
}
