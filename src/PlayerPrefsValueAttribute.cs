/*
 * Marks a field with the key suffix and default value that PlayerPrefsUtils uses to load and save
 * it.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class PlayerPrefsValueAttribute : Attribute
{
    public string Key { get; private set; }
    public object DefaultValue { get; private set; }

    public PlayerPrefsValueAttribute(string key, object defaultValue = null)
	{
        Key = key;
        DefaultValue = defaultValue;
	}
}
