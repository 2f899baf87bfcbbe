using UnityEngine;

public class floatingDiamond : MonoBehaviour {
    
    float originalY;
    public float floatStrength = 1;

    // Start is called before the first frame update
    void Start() {
        originalY = this.transform.position.y;
    }

    // Update is called once per frame
    void Update() {
        // Bobs ±floatStrength around the start height, one cycle about every 6.28 s, with all
        // diamonds in step.
        this.transform.position = new Vector3(this.transform.position.x, originalY + (Mathf.Sin(Time.time) * floatStrength), this.transform.position.z);
    }
}
