/*
 * Abstract MonoBehaviour base giving subclasses overridable, empty Open and Close hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BehaviorWrapper : MonoBehaviour {

    public virtual void Open() { }
    public virtual void Close() { }
}
