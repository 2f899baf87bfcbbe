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
            
            // Each second removes 900 × 49 × 0.0001 = 4.41 at any frame rate, as at the game's 30 fps,
            // so intensity 7 reaches zero in about 1.6 s.
            gameObject.GetComponent<Light>().intensity -= (Time.deltaTime * 900) * Sqr * 0.0001f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is removed once the light is out.
                Destroy(gameObject);
            }
        }
    }
}
