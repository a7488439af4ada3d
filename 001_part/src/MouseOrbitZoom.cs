/*
 * Orbits the transform around a target with the mouse and zooms with the scroll wheel. Start seeds
 * yaw and pitch from the current rotation; LateUpdate rebuilds rotation and position from them
 * each frame.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MouseOrbitZoom : MonoBehaviour
{
    public Transform target;
    public float distance, xSpeed, ySpeed;
    public int yMinLimit, yMaxLimit;
    private float x, y;

    public MouseOrbitZoom()
    {
        distance = 10.0f;
        xSpeed = 250.0f;
        ySpeed = 120.0f;
        yMinLimit = -20;
        yMaxLimit = 80;
    }

    public virtual void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        if (rigidbody)
            rigidbody.freezeRotation = true;
    }

    public virtual void LateUpdate()
    {
        if (target)
        {
            // The 0.02 factor scales axis input by a fixed step, not by frame time.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Position uses the distance from before this frame's scroll, so zoom shows one frame
            // late; with the default 10 the first frame sits 10 units out before the clamp pulls
            // it to 5.
            Vector3 position = rotation * new Vector3(0f, 0f, -distance) + target.position;

            distance += Input.GetAxis("Mouse ScrollWheel");
            distance = Mathf.Clamp(distance, 1.5f, 5f);

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by one turn only: -370 becomes -10, then Clamp keeps it within yMinLimit to
        // yMaxLimit, -20 to 80 by default.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
