/*
 * Localized texts from the Localization resource: each key holds its text per game language.
 */
using LitJson;

public static class LTLocalization
{
    static JsonData texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = JsonMapper.ToObject(ResourcesManager.Instance.GetJson("Localization"));
        }
        return texts[key].TryGetString(GameController.Instance.gameLanguage);
    }
}
