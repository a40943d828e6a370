/*
 * Keeps the camera a fixed distance behind and one unit above the target. InitCamera sets the
 * pitch from ViewAngle and the yaw from the target once; Update only moves the camera, so later
 * target turns do not rotate it.
 */
using UnityEngine;

public class Camera3DFollowCs : MonoBehaviour
{

    public Transform target;
    public float ZoomSpeed = 30.0f;
    public float MovingSpeed = 1.0f;
    public float RotateSpeed = 1.0f;
    public float distance = 8.0f;
    public float ViewAngle = 30.0f;
    public float height;
    private Quaternion rotation;
    private Vector3 position;

    private float delta_x;
    private float delta_y;
    private float delta_rotation_x;
    private float delta_rotation_y;

    // Use this for initialization
    void Start()
    {
        InitCamera();

    }

    public void InitCamera()
    {

        if (target)
        {
            transform.rotation = Quaternion.Euler(ViewAngle, target.rotation.eulerAngles.y, 0);
            // The offset (0, 1, −distance) is rotated into camera space, so it points back along
            // the view and up along the camera's own axis.
            transform.position = transform.rotation * new Vector3(0.0f, 1.0f, -distance) + target.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (target)
        {
            transform.position = transform.rotation * new Vector3(0.0f, 1.0f, -distance) + target.position;
        }



    }

    
}
