using UnityEngine;

public class lightScript : MonoBehaviour
{
    private bool Impact;

    public float Sqr;

    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 7;
        // Intensity squared with its sign kept; with intensity 7 this is 49.
        Sqr = (gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity) * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }
    void Update()
    {


        

        if (Impact == true)
        {
            
            // At 60 fps each frame removes 60 × 49 × 0.0001 = 0.294, so intensity 7 reaches zero
            // in about 24 frames.
            gameObject.GetComponent<Light>().intensity -= (1 / Time.deltaTime) * Sqr * 0.0001f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is removed once the light is out.
                Destroy(gameObject);
            }
        }
    }
}
