/*
 * Fills one hint row with the sprite at the hint path plus TipImg and the localized text keyed by
 * the hint's Id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HintItem : MonoBehaviour
{
    public Image image;

    public Text text;

    public void Init(HintData hint)
    {
        GameTool.SetImageSprite(image, UtilPath.hint + hint.TipImg);
        text.text = LTLocalization.GetText(hint.Id.ToString());
    }
}
