/*
 * Writes a text file, creating its folder first, and reads a key of a JSON object as a string.
 */
using System.IO;
using LitJson;

public static class MiscUtils
{
    public static void CreateTextFile(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    /// <summary>The key's value as text, or null when the object lacks the key.</summary>
    public static string TryGetString(this JsonData json, string key)
    {
        return json.IsObject && json.ContainsKey(key) && json[key] != null ? json[key].ToString() : null;
    }
}
