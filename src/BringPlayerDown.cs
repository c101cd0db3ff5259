using UnityEngine;

public class BringPlayerDown : MonoBehaviour
{
    // distance each movable platform can move downward from starting point 
    [SerializeField] private float verticalStop;
    private bool touching;

    // sets players as children to platform to move w/ it
    private void OnCollisionEnter(Collision collision)
    {
        // Any colliding object starts the descent and is parented, not only the player.
        touching = true;
        collision.gameObject.transform.SetParent(transform);
    }

    // sets children to null upon leaving the platform
    private void OnCollisionExit(Collision collision)
    {
        collision.gameObject.transform.SetParent(null);
    }

    /* when on platform, moves the platform (and player) down
     * until reaching the vertical stopping point
     */
    private void FixedUpdate()
    {
        if (touching)
        {
            // moves down until reaching vertical stopping point
            if (transform.position.y > verticalStop)
            {
                // Steps 0.05 per physics step, so the platform can pass below verticalStop by up
                // to 0.05 before the check below stops it.
                transform.position -= new Vector3(0, 0.05f, 0);
            }

            /* once past the vertical stopping point, set touching to false,
             * which stops the movement, and snap the platform to the vertical stopping point
             */
            if (transform.position.y <= verticalStop)
            {
                touching = false;
                transform.position = new Vector3(transform.position.x, verticalStop, transform.position.z);
            }
        }
    }
}
