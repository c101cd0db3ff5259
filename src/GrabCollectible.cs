using UnityEngine;
using UnityEngine.UI;

public class GrabCollectible : MonoBehaviour
{
    public int collectiblesFound;
    public Text score;

    // this keeps track of "YOU WIN!", so it can be activated when you win
    public Text youWin;

    // this is the audio source for the counter
    public AudioSource soundFX;

    void OnTriggerEnter(Collider other) {
        // this checks if you are picking up a collectible, and effects the collectible counter
        if(other.transform.tag == "Collectible") 
        {
            collectiblesFound += 1;
            soundFX.Play();
            Destroy(other.gameObject);
            score.text = "Collectibles: " + collectiblesFound;
            // Only an exact count of 6 wins; picking up more does not trigger it again.
            if (collectiblesFound == 6) 
            {
                youWin.gameObject.SetActive(true);
                // Requires a ColorShifting on the same object.
                this.GetComponent<ColorShifting>().canMove = false;
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // this splits up the strings so it can have the int (number) difference when it changes in collectiblesFound 
        score.text = "Collectibles: " + collectiblesFound;
    }

}
