/*
 * Moves this object to a respawn transform on entering a tagged trigger, and rewrites
 * ColorShifting's stillMovement so its scaling follows the new position; exiting reset triggers
 * re-bases stillMovement on the current x.
 */
using UnityEngine;

public class TriggerInteractions : MonoBehaviour
{
    [SerializeField] Transform secondPuzzleRespawnPoint;
    ColorShifting cs;
    [SerializeField] Transform mainRespawnPoint;

    public Animator animator;

    void Start()
    {
        // Reads a ColorShifting on this same GameObject; both trigger handlers dereference it.
        cs = this.GetComponent<ColorShifting>();
    }

    // when it enters certain trigger box (2nd puzzle respawn), go to that point
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Puzzle2Respawn")
        {
            this.transform.position = secondPuzzleRespawnPoint.transform.position;
            cs.stillMovement = secondPuzzleRespawnPoint.transform.position.x;
        }
        if (other.transform.tag == "MainRespawn")
        {
            this.transform.position = mainRespawnPoint.transform.position;
            cs.stillMovement = mainRespawnPoint.transform.position.x;
            // The main respawn also disables flipping and returns the animator to the main camera
            // state.
            cs.canFlip = false;
            animator.Play("MainVirtualState");
        }
    }


    // whenever it exits the main trigger boxes to activate reset
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "ResetStillLeft")
        {
           // For example, leaving at x = 3 sets 2.5 here, while the right trigger would set 3.5.
           cs.stillMovement = this.transform.position.x - 0.5f;
        }
        if (other.transform.tag == "ResetStillRight")
        {
            cs.stillMovement = this.transform.position.x + 0.5f;
        }
    }

}
