using System.Collections.Generic;

/// <summary>
/// Stands for the Java settings object that a device hands to RemoteSettings: a key=value map behind Java's getters.
/// </summary>
public class JavaSettings
{
	readonly Dictionary<string, string> values;

	public JavaSettings(Dictionary<string, string> values)
	{
		this.values = values;
	}

	public string get(string key) => values.GetValueOrDefault(key);
	public string get(string key, string defaultValue) => values.GetValueOrDefault(key, defaultValue);
}
