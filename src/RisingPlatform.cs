using UnityEngine;

public class RisingPlatform : MonoBehaviour
{
    // the rate at which the platform goes back and forth
    [SerializeField] private float riseSpeed;

    // starting value, used to invert direction afterwards
    private float startY;

    // sets starting y value after start
    void Start()
    {
        startY = transform.position.y;
    }

    private void FixedUpdate()
    {
        //if below a certain point, reverse direction
        if (transform.position.y < startY - 2)
        {
            riseSpeed *= -1;
        }
        // if above a certain point, reverse direction
        if (transform.position.y > startY + 30)
        {
            riseSpeed *= -1;
        }
        // defines movement
        transform.position += new Vector3(0, riseSpeed, 0);
    }
}
