/*
 * Each click after Open turns sw_sz a further 90 degrees, and CurAngle reads the hand's angle back
 * from its transform.
 */
using UnityEngine;

public class ClickClock : MonoBehaviour {
    public Transform sw_sz;

    int curAngle = -90;
    
    public int CurAngle {
        get { return (int) sw_sz.transform.localEulerAngles.z; }
    }

    public void Open() {
        UIEventListener.Get(gameObject).onClick = RotateShiZhen;
    }

    void RotateShiZhen() {
        curAngle += -90;
        Debug.Log(curAngle);
        // Steps run -180, -270, then 0 instead of -360.
        if (curAngle == -360) {
            curAngle = 0;
        }
        sw_sz.localEulerAngles = new Vector3(0, 0, curAngle);
    }
}
