/*
 * Every frame, turns its object to the camera's orientation, falling back to the main camera when
 * none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
namespace _CustomUtilities
{
    public class CameraFacingBillboard : MonoBehaviour
    {
        public Camera active_camera;
        public Camera m_Camera
        {
            get
            {
                if (active_camera == null)
                {
                    active_camera = Camera.main;
                }

                return active_camera;
            }
        }

        void Update()
        {
            if (m_Camera)
            {
                // Aiming along the camera's forward axis, with the camera's up, copies the
                // camera's rotation instead of pointing at the camera.
                transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
            }
        }
    }
}
