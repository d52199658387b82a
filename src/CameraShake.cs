using UnityEngine;

/// <summary>
/// 相机震动
/// </summary>
public class CameraShake : MonoBehaviour
{
    //当前偏移
    private Vector3 offset;

    private float shakeLevel;
    private float shakeTime;
    private float time;

    /// <summary>
    /// Shakes the camera by up to level units for t seconds, fading out. Hits pass 0, 0, which
    /// shakes nothing.
    /// </summary>
    public void Shake(float level, float t)
    {
        // A shorter shake does not cut a longer one short.
        if (t < time)
        {
            return;
        }
        shakeLevel = level;
        shakeTime = t;
        time = t;
    }

    void LateUpdate()
    {
        // Only the offset of the last frame is taken back, so CameraFallow keeps moving the camera
        // while it shakes.
        transform.position -= offset;
        offset = Vector3.zero;
        if (time > 0)
        {
            time -= Time.deltaTime;
            float level = shakeLevel * Mathf.Clamp(time / shakeTime, 0, 1);
            offset = new Vector3(Random.Range(-level, level), Random.Range(-level, level), 0);
            transform.position += offset;
        }
    }
}
