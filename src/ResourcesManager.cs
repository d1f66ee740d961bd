/*
 * Loads the game's resources: prefabs (instantiated and named), sprites, JSON text and audio clips.
 */
using UnityEngine;

public class ResourcesManager
{
    private static ResourcesManager instance;

    public static ResourcesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResourcesManager();
            }
            return instance;
        }
    }

    /// <summary>An instance of the prefab at path named name, or null when there is no such prefab.</summary>
    public GameObject GetGameObject(string path, string name)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.Log("no prefab " + path);
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.name = name;
        return go;
    }

    public Sprite GetSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>The text of the JSON resource, or an empty string when there is none.</summary>
    public string GetJson(string name)
    {
        TextAsset text = Resources.Load<TextAsset>(name);
        return text != null ? text.text : string.Empty;
    }

    public AudioClip GetAudio(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }
}
