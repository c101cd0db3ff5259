using UnityEngine;

public class SlidingWalls : MonoBehaviour
{
    // default value of the starting point to define when certain effects should start
    private float startingPos;
    // the actual rate in which something moves
    private float movingValue = 0.075f;
    // Start is called before the first frame update
    void Start()
    {
        startingPos = transform.position.x;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // Flips when outside startingPos to startingPos + 6.5, so it oscillates over about 6.5
        // units at 0.075 per step.
        if(transform.position.x < startingPos || transform.position.x > startingPos + 6.5) 
        {
            // inverts rate when certain point in their movement
            movingValue *= -1;
        }
        
        // defines the movement
        transform.position += new Vector3(movingValue, 0, 0);
    }
}
