/*
 * Unity component holding a button object plus its position, size and spacing values.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    //Variables
    public GameObject Button;

    //values
    public float buttonsX;
    public float buttonsY;
    public float buttonsSizeX;
    public float buttonsSizeY;
    public float buttonsDistance;
}
