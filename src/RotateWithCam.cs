using UnityEngine;

public class RotateWithCam : MonoBehaviour
{

    //makes the powerups face the camera as it rotates so they are always rotated correctly

    public Vector3 rotateAround;
    public int scale;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.localRotation = Camera.main.transform.localRotation;
        for (int i = 0; i < scale; i++)
        {
            // Each pass multiplies by the camera rotation again, so the final rotation is the
            // camera's applied scale+1 times; scale 0 or negative just copies it.
            transform.localRotation *= Camera.main.transform.localRotation;
        }
        // Offset goes last, so it acts in the item's already rotated local frame.
        transform.localRotation *= Quaternion.Euler(rotateAround);
    }
}
