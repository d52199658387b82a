/*
 * Moves the attached camera toward a followed transform each LateUpdate, clamping x and y to the
 * minPosition–maxPosition box and fixing z at -10. It normally tracks the object tagged Player,
 * found in Start and again through FindPlayer. NewFallow switches it to another transform for a
 * set number of seconds, and the player branch is skipped during that time.
 */
using UnityEngine;


/// <summary>
/// 相机跟随
/// </summary>
public class CameraFallow : MonoBehaviour
{
    public Transform target;
    private Transform player;

    //延迟
    public float smoothing;
    public float speed;

    /// <summary>
    /// Corners of the box the camera's x and y are clamped to; SetCamPosLimit replaces both.
    /// </summary>
    public Vector2 minPosition;
    public Vector2 maxPosition;

    private Transform obj;

    public bool newFallow;
    private float fallowTime;
    private void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    void LateUpdate()
    {
        // Player tracking runs only while no temporary target is active, so the two branches never
        // both move the camera in one frame.
        if (player != null && (newFallow == false))
        {
            if (transform.position != player.position)
            {
                Vector3 targetPosition = player.position;
                targetPosition.z = -10;
                targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
                targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);

                // smoothing is the fraction of the remaining distance covered each frame: at 0.1 a
                // camera 10 units away moves 1 unit this frame, at 0 it stays put, and at 1 it
                // snaps to the target.
                transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
            }
        }

        if (newFallow == true)
        {
            fallowTime -= Time.deltaTime;
            // When the time runs out the flag clears, but this frame still moves toward the
            // temporary target; player tracking resumes on the next frame.
            if (fallowTime <= 0)
                newFallow = false;

            if (obj == null)
                return;

            else if (transform.position != obj.position)
            {
                Vector3 targetPosition = obj.position;
                targetPosition.z = -10;
                targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
                targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);

                transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
            }
        }
    }

    /// <summary>
    /// 重新给相机定位
    /// </summary>
    public void FindPlayer()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    /// <summary>
    /// Starts a temporary follow of g for t seconds; a second call replaces the target and restarts
    /// the countdown.
    /// </summary>
    public void NewFallow(Transform g,float t)
    {
        newFallow = true;
        obj = g;
        fallowTime = t;
    }

    /// <summary>
    /// 设置跟拍视野
    /// </summary>
    /// <param name="minpos"></param>
    /// <param name="maxpos"></param>
    public void SetCamPosLimit(Vector2 minpos,Vector2 maxpos)
    {
        minPosition = minpos;
        maxPosition = maxpos;
    }
}
