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

            // Each second removes 900 × 25 × 0.00005 = 1.125 at any frame rate, as at the game's
            // 30 fps, so intensity 5 reaches zero in about 4.4 s.
            gameObject.GetComponent<Light>().intensity -= (Time.deltaTime * 900) * Sqr * 0.00005f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is removed once the light is out.
                Destroy(gameObject);
            }
        }
    }
}
