/*
 * Loads and stores an object's marked fields in Unity PlayerPrefs. Each key is the object's full
 * type name plus the key from the attribute. Fill reads each marked float, string, int or bool
 * field and falls back to the attribute default. Save writes those fields and flushes. Reset wipes
 * every PlayerPrefs entry, not only the target's.
 */
using System.Linq;
using UnityEngine;

public class PlayerPrefsUtils
{
    public static string GetKey(object target, string attributeKey)
    {
        var classKey = target.GetType().FullName;
        // For example, key "volume" on type Audio.Settings gives "Audio.Settings:volume".
        return classKey + ":" + attributeKey;
    }

    public static void Fill(object target)
    {
        // Only non-public instance fields are scanned, so public fields and properties are ignored
        // even when marked.
        var fields = target.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        foreach (var field in fields)
        {
            PlayerPrefsValueAttribute playerPrefsAttribute = field.GetCustomAttributes(typeof(PlayerPrefsValueAttribute), false).FirstOrDefault() as PlayerPrefsValueAttribute;
            if (playerPrefsAttribute == null)
            {
                continue;
            }
            object value = null;
            var fullKey = GetKey(target, playerPrefsAttribute.Key);
            if (field.FieldType == typeof(float))
            {
                // The default must be boxed as the exact field type, or the unboxing cast throws;
                // for example, an int 1 given for a float field fails here.
                value = PlayerPrefs.GetFloat(fullKey, (float)playerPrefsAttribute.DefaultValue);
            }
            else if(field.FieldType == typeof(string))
            {
                value = PlayerPrefs.GetString(fullKey, (string)playerPrefsAttribute.DefaultValue);
            }
            else if (field.FieldType == typeof(int))
            {
                value = PlayerPrefs.GetInt(fullKey, (int)playerPrefsAttribute.DefaultValue);
            }
            else if (field.FieldType == typeof(bool))
            {
                value = PlayerPrefsGetBool(fullKey, (bool)playerPrefsAttribute.DefaultValue);
            }
            // A marked field of any other type is passed null.
            field.SetValue(target, value);
        }
    }

    public static void Save(object target)
    {
        var fields = target.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        foreach (var field in fields)
        {
            PlayerPrefsValueAttribute playerPrefsAttribute = field.GetCustomAttributes(typeof(PlayerPrefsValueAttribute), false).FirstOrDefault() as PlayerPrefsValueAttribute;
            if (playerPrefsAttribute == null)
            {
                continue;
            }
            var fullKey = GetKey(target, playerPrefsAttribute.Key);
            if (field.FieldType == typeof(float))
            {
                PlayerPrefs.SetFloat(fullKey, (float)field.GetValue(target));
            }
            else if (field.FieldType == typeof(string))
            {
                PlayerPrefs.SetString(fullKey, (string)field.GetValue(target));
            }
            else if (field.FieldType == typeof(int))
            {
                PlayerPrefs.SetInt(fullKey, (int)field.GetValue(target));
            }
            else if (field.FieldType == typeof(bool))
            {
                PlayerPrefs.SetInt(fullKey, (bool)field.GetValue(target) ? 1 : 0);
            }
        }
        // Flushes all changes once, after every field is written.
        PlayerPrefs.Save();
    }

    public static void Reset(object target)
    {
        // The target is unused, and every key for every type is deleted.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Save stores bools as 1 or 0. A missing key returns the default, and any non-zero int reads
    /// as true.
    /// </summary>
    static bool PlayerPrefsGetBool(string key, bool defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return PlayerPrefs.GetInt(key) == 0 ? false : true;
    }
}
