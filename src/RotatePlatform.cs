using UnityEngine;

public class RotatePlatform : MonoBehaviour
{
    public Transform center;
    public float speed = 100;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Orbits center about the z axis at speed degrees per second, frame-rate independent. Its
        // own facing turns with the orbit.
        transform.RotateAround(center.position, Vector3.forward, speed * Time.deltaTime);
    }
}
