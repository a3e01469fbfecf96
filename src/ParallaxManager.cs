using UnityEngine;

public class ParallaxManager : MonoBehaviour {


    public float speed = 0.5f;
	// Update is called once per frame
	void Update () {

        // Offset grows with Time.time, so the texture needs repeat wrap mode to scroll without
        // end.
        Vector2 offset = new Vector2(Time.time * speed, 0);
        GetComponent<Renderer>().material.mainTextureOffset = offset;

    }
}
