/*
 * Limits raycast hits on this image to points that the PolygonCollider2D on the same object
 * reports as overlapping.
 */
using UnityEngine;
using UnityEngine.UI;


public class UGUIImagePlus : Image
{
     
    PolygonCollider2D collider;
     
    void Awake()
    {
        collider = GetComponent<PolygonCollider2D>();
    }

	 

     
     

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        
        return collider.OverlapPoint(screenPoint);
    }
}
