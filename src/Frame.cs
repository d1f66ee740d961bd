/*
 * Base for screens: Open and Close activate and deactivate the GameObject, and subclasses extend
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Frame : MonoBehaviour
{

    protected Frame() { }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
