using UnityEngine;

public class lightScriptLong : MonoBehaviour
{
    private bool Impact;

    public float Sqr;

    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 5;
        // Intensity squared with its sign kept; with intensity 5 this is 25.
        Sqr = (gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity) * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }
    void Update()
    {




        if (Impact == true)
        {

            // At 60 fps each frame removes 60 × 25 × 0.00005 = 0.075, so intensity 5 reaches zero
            // in about 67 frames.
            gameObject.GetComponent<Light>().intensity -= (1 / Time.deltaTime) * Sqr * 0.00005f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is removed once the light is out.
                Destroy(gameObject);
            }
        }
    }
}
