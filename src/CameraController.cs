using UnityEngine;

public class CameraController : MonoBehaviour
{

    private Vector2 rotation = new Vector2 (0, 0);
    public float speed = 3;

    // Update is called once per frame
    void Update()
    {
        // side to side rotation from the mouse
        rotation.y += Input.GetAxis ("Mouse X");
        // up and down rotation from the mouse
        rotation.x += Input.GetAxis ("Mouse Y");

        // Speed scales the accumulated angle, so a mouse total of 10 gives 30 degrees at speed 3.
        transform.eulerAngles = new Vector3 (rotation.x, rotation.y, 0) * speed;
    }
}
