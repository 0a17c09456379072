/*
 * Free-fly camera. Update turns input into target values for position and rotation, then eases the
 * transform toward them each frame. While the right mouse button is held, the cursor is locked,
 * the mouse sets yaw and pitch, the movement axes move the camera, and Q and E move it up or down.
 * The scroll wheel moves it forward or back at any time. All input is ignored while the pointer is
 * over FairyGUI UI. OnEnable takes its targets from the current transform so that enabling the
 * camera does not make it jump.
 */
using FairyGUI;
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class CameraMgr : MonoBehaviour
    {
        /// <summary>
        /// rotationX holds yaw and rotationY holds pitch, both in degrees. They rebuild the target
        /// rotation.
        /// </summary>
        private float rotationX = 0.0f;
        private float rotationY = 0.0f;
        private Vector3 position;
        private Quaternion rotation;
        public float cameraSensitivity = 90;
        public float climbSpeed = 4;
        public float normalMoveSpeed = 10;
        public float slowMoveFactor = 0.25f;
        public float fastMoveFactor = 3;

        /// <summary>
        /// Smoothed scroll movement for the current frame.
        /// </summary>
        private float z;

        void Start()
        {
            position = transform.position;
            rotation = transform.localRotation;
        }

        void OnEnable()
        {
            position = transform.position;
            rotation = transform.rotation;
            Vector3 euler = transform.localEulerAngles;
            rotationX = euler.y;
            // The pitch is converted to a signed angle and negated because it is applied about
            // Vector3.left. Example: euler.x = 350 gives DeltaAngle = -10, so rotationY = 10.
            rotationY = Mathf.Clamp(-Mathf.DeltaAngle(0f, euler.x), -90, 90);
        }

        void Update()
        {
            if (Stage.isTouchOnUI)
                return;
            
            Debug.Log("CameraMgr");
            if (Input.GetMouseButton(1))
            {
                Cursor.lockState = CursorLockMode.Locked;

                rotationX += Input.GetAxis("Mouse X") * cameraSensitivity * Time.deltaTime;
                rotationY += Input.GetAxis("Mouse Y") * cameraSensitivity * Time.deltaTime;
                rotationY = Mathf.Clamp(rotationY, -90, 90);
                // The rotation is rebuilt from yaw, then pitch, every frame, so no roll can build
                // up.
                rotation = Quaternion.AngleAxis(rotationX, Vector3.up);
                rotation *= Quaternion.AngleAxis(rotationY, Vector3.left);

                // Movement follows the current, still easing, transform axes, not the target
                // rotation.
                position += transform.forward*normalMoveSpeed*Input.GetAxis("Vertical")*Time.deltaTime;
                position += transform.right*normalMoveSpeed*Input.GetAxis("Horizontal")*Time.deltaTime;

                if (Input.GetKey(KeyCode.Q))
                {
                    position += transform.up*climbSpeed*Time.deltaTime;
                }

                if (Input.GetKey(KeyCode.E))
                {
                    position -= transform.up*climbSpeed*Time.deltaTime;
                }
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            // z eases toward this frame's scroll amount, so one wheel tick is spread over several
            // frames.
            var z1 = 100*Input.mouseScrollDelta.y*Time.deltaTime;
            z = Mathf.Lerp(z, z1, 5*Time.deltaTime);
            position += transform.forward*z;
            
            // At 60 fps the factor 5*deltaTime is about 0.083, so the camera covers about 8% of
            // the remaining distance and angle each frame.
            transform.position = Vector3.Lerp(transform.position, position, 5*Time.deltaTime);
            transform.localRotation = Quaternion.Slerp(transform.localRotation, rotation, 5*Time.deltaTime);
        }
    }
}
