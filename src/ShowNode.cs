/*
 * Loads a goods sprite by name and, only if one is found, shows it on the icon at its native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowNode : Node
{
     public Image icon;
     
     public void SetIcon(string goodsName)
     {
          Sprite sprite = ResourcesManager.Instance.GetSprite(UtilPath.goods + goodsName);
          if(sprite != null)
          {
               icon.sprite = sprite;
               icon.SetNativeSize();
          }
     }
}
