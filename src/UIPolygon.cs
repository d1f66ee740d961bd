/*
 * An Image that draws nothing and accepts raycasts only inside the outline of the
 * PolygonCollider2D on the same object, giving an invisible hit area of any polygon shape.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygon : Image
{
    PolygonCollider2D _polygon;

    protected UIPolygon()
    {
        useLegacyMeshGeneration = true;
    }
    PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                _polygon = GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // The screen point is turned into a world point with eventCamera because OverlapPoint
        // tests world positions; an overlay canvas has no camera and its screen points are world
        // points.
        return polygon.OverlapPoint(eventCamera != null ? (Vector2)eventCamera.ScreenToWorldPoint(screenPoint) : screenPoint); //判断是否在碰撞器内
    }
}
