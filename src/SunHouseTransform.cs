/*
 * Moves and zooms the object it is attached to from mouse input. Update runs Translate and Scale
 * every frame; Rotate is public but not called from Update, and it listens to the same right
 * button as Translate.
 */
using UnityEngine;


/// <summary>
/// 场景拖拽
/// </summary>
public class SunHouseTransform : MonoBehaviour
{

    public float rotateSpeed = 2f;
    private float translateSpeed = 0.3f;
    private float scaleSpeed = 0.15f;
    //旋转参数
    private float rotationY = 0f;
    private float rotationX = 0f;
    //位移参数
    private float offsetX = 0f;
    private float offsetY = 0;


    void Awake()
    {


    }


    void Update()
    {
        Translate();
        Scale();
    }


    //移动场景
    public void Translate()
    {

        if (Input.GetMouseButton(1))
        {


            // Mouse deltas scaled by 0.3 move the object in world X and Y only, e.g. a Mouse X of
            // 2 shifts it 0.6 right.
            offsetX = Input.GetAxis("Mouse X") * translateSpeed;
            offsetY = Input.GetAxis("Mouse Y") * translateSpeed;
            this.transform.position = this.transform.position + new Vector3(offsetX, offsetY, 0);
        }
    }


    //旋转场景
    public void Rotate()
    {
        //如果按住鼠标右键，物体旋转
        if (Input.GetMouseButton(1))
        {
            Vector3 currentRight = Camera.main.transform.forward;
            currentRight.Normalize();
            Vector3 zhou = Vector3.Cross(currentRight, Vector3.right);
            transform.Rotate(zhou, -Input.GetAxis("Mouse X"), Space.World);
            Vector3 zhou2 = Vector3.Cross(currentRight, Vector3.up);
            transform.Rotate(zhou2, -Input.GetAxis("Mouse Y"), Space.World);
        }
    }


    //缩放场景
    public void Scale()
    {
        // Each wheel step scales by 0.9 or 1.1; these are not inverses, so one step down then one
        // up leaves 0.99 of the size.
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            this.gameObject.transform.localScale = this.gameObject.transform.localScale * 0.9f;

        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            this.gameObject.transform.localScale = this.gameObject.transform.localScale * 1.1f;
        }

    }

}
