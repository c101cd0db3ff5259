using UnityEngine;

public class QuitGame : MonoBehaviour
{
    // when clicked via button, exits application
    public void Quit () {
        Application.Quit();
    }
}
