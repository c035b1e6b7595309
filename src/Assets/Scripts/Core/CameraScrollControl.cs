/*
 * Edge-scrolls the camera across the XZ plane when the mouse touches a screen border, and keeps
 * the camera inside a serialized bounds box.
 */
using UnityEngine;

namespace Superstition.CameraControl
{
    [RequireComponent(typeof(Camera))]
    public class CameraScrollControl : MonoBehaviour
    {
        [SerializeField] private Bounds _bounds;
        [SerializeField] private float _moveSpeed = 0.1f;

        protected void Update()
        {
            // X and Z are handled separately, so the camera moves diagonally at a corner; each
            // step is a fixed _moveSpeed per frame.
            var mousePos = Input.mousePosition;
            if (mousePos.x <= 0f)
            {
                var pos = transform.position;
                pos.x -= _moveSpeed;
                SetNewPosition(pos);
            }
            else if (mousePos.x >= Screen.width)
            {
                var pos = transform.position;
                pos.x += _moveSpeed;
                SetNewPosition(pos);
            }

            if (mousePos.y <= 0f)
            {
                var pos = transform.position;
                pos.z -= _moveSpeed;
                SetNewPosition(pos);
            }
            else if (mousePos.y >= Screen.height)
            {
                var pos = transform.position;
                pos.z += _moveSpeed;
                SetNewPosition(pos);
            }
        }

        /// <summary>
        /// A step that would leave the bounds is dropped whole rather than clamped, so the camera
        /// can stop up to one step short of the edge.
        /// </summary>
        private void SetNewPosition(Vector3 newPos)
        {
            if (IsInBounds(newPos))
            {
                transform.position = newPos;
            }
        }

        private bool IsInBounds(Vector3 pos)
        {
            // Height is ignored; only X and Z are tested.
            bool xInBounds = pos.x <= _bounds.max.x && pos.x >= _bounds.min.x;
            bool zInBounds = pos.z <= _bounds.max.z && pos.z >= _bounds.min.z;
            return xInBounds && zInBounds;
        }
    }
}
