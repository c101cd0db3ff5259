using UnityEngine;

public class BringPlayerUpRight : MonoBehaviour
{
    // distance each movable platform can move upward from its starting point 
    [SerializeField] private float verticalStop;

    // distance each movable platform can move horizontally (to the right) back from its starting point
    [SerializeField] private float horizontalStop;

    private bool touching;

    // sets players as children to platform to move w/ it
    private void OnCollisionEnter(Collision collision)
    {
        touching = true;
        collision.gameObject.transform.SetParent(transform);
    }

    // sets children to null upon leaving the platform
    private void OnCollisionExit(Collision collision)
    {
        collision.gameObject.transform.SetParent(null);
    }

    /* while on platform, allows only horizontal movement until reaching
     * the horizontal stopping point.  Then allows player to move up the wall
     */
    private void FixedUpdate()
    {
        if (touching)
        {
            // allows horizontal movement until reach horizontal stopping point
            if (transform.position.x > horizontalStop)
            {
                // Moves left along x by 0.05 per step despite the right-hand naming of
                // horizontalStop.
                transform.position -= new Vector3(0.05f, 0, 0);
            }

            /* if horizontal movement is stopped, allow player to 'climb' the wall
             * up until reaches vertical stopping point
             */
            if (transform.position.x <= horizontalStop && transform.position.y < verticalStop)
            {
                transform.position += new Vector3(0, 0.05f, 0);
            }

            // end interactions once pass reach vertical stopping point
            if (transform.position.y >= verticalStop)
            {
                // Position is never reset, so once stopped the platform stays at the top.
                touching = false;
            }
        }
    }
}
