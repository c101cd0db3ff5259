using UnityEngine;

public class BringPlayerUp : MonoBehaviour
{
    // distance each movable platform can move upward from its starting point 
    [SerializeField] private float verticalStop;

    // distance each movable platform can move horizontally back from its starting point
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
            if (transform.position.z > horizontalStop)
            {
                // Each physics step first moves back along z by 0.05 until z reaches
                // horizontalStop.
                transform.position -= new Vector3(0, 0, 0.05f);
            }

            /* if horizontal movement is stopped, allow player to 'climb' the wall
             * up until reaches vertical stopping point
             */
            if (transform.position.z <= horizontalStop && transform.position.y < verticalStop)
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
