/*
 * Rotates this object with a one-finger drag whose touch ray hits a collider tagged as the cube or
 * one of its faces. Horizontal movement turns it about the world Y axis and vertical movement
 * about the world X axis.
 */
using UnityEngine;

public class RotateCube : MonoBehaviour
{
    private float horizontalSpeed = 0.2f;
    private float verticalSpeed = 0.2f;

    private void Update()
    {
        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            var position = touch.position;
            var ray = Camera.main.ScreenPointToRay(position);
            RaycastHit hit;
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                var tag = hit.collider.gameObject.tag;
                // The tag check accepts any collider with one of these tags, not necessarily this
                // object's own collider.
                if (checkTag(tag))
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // 0.2 degrees per pixel. A 50-pixel drag to the right gives h = 10 and
                        // turns the object -10 degrees about world Y.
                        var h = horizontalSpeed * touch.deltaPosition.x;
                        transform.Rotate(0, -h, 0, Space.World);

                        var v = verticalSpeed * touch.deltaPosition.y;
                        transform.Rotate(v, 0, 0, Space.World);
                    }
            }
        }
    }

    private bool checkTag(string tagName)
    {
        if (tagName == "Top" || tagName == "Front" || tagName == "Bottom" || tagName == "Left" ||
            tagName == "Right" || tagName == "Back" || tagName == "Cube")
            return true;

        return false;
    }
}
