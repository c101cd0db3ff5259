using UnityEngine;

public class ColorShifting : MonoBehaviour
{
    private Transform right;
    private Transform left;
    /// <summary>
    /// At 1 both halves are full width; at 0 or 2 one half is gone.
    /// </summary>
    private float rightScale = 1f;  // scale of the right half; the left half uses 2 minus this

    //How fast the cube is moved
    [SerializeField] private float speed;

    // is used to keep track of still position
    public float stillMovement;

    // these keep track of booleaan for moving the player
    public bool canFlip = false;
    public bool canMove = false;

    // these are our two "pages"
    public Canvas instrPage;
    public Canvas collectibles;

    private void Start()
    {
        // get the two "halves" of our character
        right = this.transform.GetChild(0);
        left = this.transform.GetChild(1);
    }

    void Update()
    {
        // allows movement only when you move past the tutorial page
        if (canMove)
        {
            //Get the Axis of horizontal and vertical keys
            var horizontal = Input.GetAxis("Horizontal");
            var vertical = Input.GetAxis("Vertical");

            /* Converts input to vector3 (x being left/right and z being forward/backward)
             * if the rightScale is 0 or 2, then allow for left/right movement
             */
            Vector3 movement_h = rightScale == 2 || rightScale == 0 ? new Vector3(horizontal, 0, vertical) : new Vector3(0, 0, vertical);

            //! Can only flip the playable character within an appropriate trigger
            if (Input.GetKeyDown(KeyCode.Space) && canFlip)
            {
                // Mirrors the character across x = 0, and negates stillMovement so the split stays
                // consistent.
                this.transform.position = new Vector3(this.transform.position.x * -1f, this.transform.position.y, this.transform.position.z);
                stillMovement *= -1;

            }

            //Moves the object in the direction based on the keys
            this.transform.position += movement_h * Time.deltaTime * speed;

            // keep track of the still level (identical to affected transform)
            stillMovement += horizontal * Time.deltaTime * speed;

            // calc ratio while in flip phase
            rightScale = calcRatio(stillMovement);

            /* Clamps the ratio to 0..2 and hides the half
             * that has shrunk away completely
             */
            if (rightScale > 2)
            {
                rightScale = 2f;
                left.gameObject.SetActive(false);
            }
            else
            {
                left.gameObject.SetActive(true);
            }
            if (rightScale < 0)
            {
                rightScale = 0;
                right.gameObject.SetActive(false);
            }
            else
            {
                right.gameObject.SetActive(true);
            }

            // change scale of transform (const dictates 1:1 ratio)
            left.localScale = new Vector3(Mathf.Abs(rightScale - 2f), 1f, 1f);
            right.localScale = new Vector3(rightScale, 1f, 1f);
        }
    }

    /*
    * if the other is tagged as flipTrigger, 
    * allow flipping only when leaving it on its far side
    */
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "flipTrigger")
        {
            // Leaving toward larger z enables flipping; leaving back the other way disables it.
            if (this.transform.position.z > other.transform.position.z)
            {
                canFlip = true;
            }
            else
            {
                canFlip = false;
            }
        }
    }
    /* calc ratio by shifting from -0.5 to 0.5 into 0 to 1, then mult by 2 to
     * get 0 to 2 (required for localScale of transforms).
     */
    private float calcRatio(float ratio)
    {
        // Example: stillMovement 0.25 gives (0.25 + 0.5) * 2 = 1.5.
        ratio += 0.5f;
        return ratio * 2;
    }

    // this is used to activate the game screen when the button is pressed 
    public void StartGame() {
        canMove = true;
        this.instrPage.gameObject.SetActive(false);
        this.collectibles.gameObject.SetActive(true);
    }

}
