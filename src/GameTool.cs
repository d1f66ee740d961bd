/*
 * Small helpers used across screens: get-or-add a component, set an Image's sprite from a
 * resource path, parse a hex colour and parse an enum member by name.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class GameTool
{
    public static T GetCom<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        return com != null ? com : go.AddComponent<T>();
    }

    public static void SetImageSprite(this Image image, string path, bool isNativeSize = false)
    {
        image.sprite = ResourcesManager.Instance.GetSprite(path);
        if (isNativeSize)
        {
            image.SetNativeSize();
        }
    }

    /// <summary>Example: "E4C28FFF" gives red E4, green C2, blue 8F and alpha FF.</summary>
    public static Color HexToColor(string hex)
    {
        Func<int, float> part = i => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f;
        return new Color(part(0), part(2), part(4), hex.Length >= 8 ? part(6) : 1f);
    }

    public static T StrToEnum<T>(string str)
    {
        return (T)Enum.Parse(typeof(T), str);
    }
}
