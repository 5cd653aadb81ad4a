/*
 * Shakes beShakedObject around its starting local position. TriggerShake resets the strength to 1,
 * and each frame it falls back toward 0.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public float shakeDuration = 0.0000001f;
    public GameObject beShakedObject;
    public float shakeMagnitude;
    public float currentShake;
    private Vector3 initialPosition;
    public void TriggerShake(float newShakeDuration, float newShakeMagnitude)
    {
        shakeDuration = newShakeDuration;
        currentShake = 1.0f;
        shakeMagnitude = newShakeMagnitude;
    }
    private void EarthquakeShake()
    {
        // The strength drops by deltaTime / shakeDuration per frame. With a duration of 0.1 s at
        // 60 fps, that is about 0.17 per frame, so the shake lasts about 6 frames.
        currentShake -= 1 / shakeDuration * Time.deltaTime;
        currentShake = Mathf.Clamp(currentShake, 0f, 1f);
        // Resetting to the starting position first keeps random offsets from adding up between
        // frames.
        beShakedObject.transform.localPosition = initialPosition;
        if (currentShake > 0)
        {
            beShakedObject.transform.localPosition += new Vector3(Random.Range(-shakeMagnitude, shakeMagnitude), Random.Range(-shakeMagnitude, shakeMagnitude), 0f) * currentShake;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        initialPosition = beShakedObject.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        EarthquakeShake();
    }
}
