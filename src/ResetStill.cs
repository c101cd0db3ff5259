using UnityEngine;

public class ResetStill : MonoBehaviour
{
    ColorShifting cs;
    // Start is called before the first frame update
    void Start()
    {
        cs = this.GetComponent<ColorShifting>();
    }

    private void OnTriggerExit(Collider other)
    {
        // The result is discarded, so exiting a trigger has no effect.
        other.GetComponent<ColorShifting>();
    }

}
