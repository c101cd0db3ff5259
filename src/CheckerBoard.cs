using UnityEngine;

public class CheckerBoard : MonoBehaviour
{
    [SerializeField] Material black;
    [SerializeField] Material white;
    /// <summary>
    /// 0 means the first swap sets white; any other value means it sets black.
    /// </summary>
    [SerializeField] int color;         // this is to decide which material to start with 

    [SerializeField] float start;       // time until method starts
    [SerializeField] float interval;    // time that pasess until method loops

    Collider col;


    // Start is called before the first frame update
    void Start()
    {
        // swapMaterial is called by name, so renaming the method stops the swapping.
        InvokeRepeating("swapMaterial", start, interval);
        col = GetComponent<Collider>();
    }

    void swapMaterial()
    {
        if(color == 0)
        {
            GetComponent<MeshRenderer>().material = white;
            color = 1;
        }
        else
        {
            GetComponent<MeshRenderer>().material = black;
            color = 0;
        }
        //* this, just turns the otherwise colldier on/off as needed
        col.enabled = !col.enabled;
    }
}
