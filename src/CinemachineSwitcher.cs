using UnityEngine;

public class CinemachineSwitcher : MonoBehaviour {
    public Animator animator;

    private void OnTriggerExit(Collider other) {
        if(other.transform.tag == "CameraSwitcher") {
            // This is for moving puzzle. Currently behind main virtual camera, so this must be first
            if(transform.position.x > other.transform.position.x) {
                animator.Play("RightPuzzleState");
            }
            // Camera changes when exiting CameraSwitcher tagged collider
            else {
                animator.Play("MainVirtualState");
            }
        }
    }
}
