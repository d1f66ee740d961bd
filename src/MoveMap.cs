/*
 * Scrolls an object every frame and wraps it back to StartPos once it passes endPos.
 */
using UnityEngine;

public class MoveMap : MonoBehaviour
{
    public float speed;
    public Vector3 StartPos;
    public Vector3 endPos;
    public Vector3 vec = new Vector3(-1f, 0f);

    public CallBack endCallBack;

    public bool moveXOrMoveY = true;

    public bool isPlaying = true;
    public bool loop = true;

    private void Update()
    {
        if (isPlaying)
        {
            // Moves vec * speed per second in local space; vec (-1,0) with speed 2 moves the
            // object 2 units left each second.
            transform.Translate(vec * speed * Time.deltaTime);

            if (moveXOrMoveY)
            {
                // Only a falling coordinate is checked, so vec must move toward smaller x (or y
                // when moveXOrMoveY is false) for the wrap to happen.
                if (transform.localPosition.x < endPos.x)
                {
                    ResetPos(StartPos);
                    if (endCallBack != null)
                    {
                        endCallBack();
                    }
                    // With loop false, movement stops after the first wrap.
                    isPlaying = loop;
                }
            }
            else
            {
                if (transform.localPosition.y < endPos.y)
                {
                    ResetPos(StartPos);
                    if (endCallBack != null)
                    {
                        endCallBack();
                    }
                    isPlaying = loop;
                }
            }
        }
    }

    public void ResetPos(Vector3 setPos)
    {
        transform.localPosition = setPos;
    }
}
