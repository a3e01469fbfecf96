using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HueChanger : MonoBehaviour
{

    public float speed;
    private Vector4 hueVector = new Vector4(0, 0, 0, -.6f);

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void LateUpdate()
    {
        ChangeHue();
    }

    public void ChangeHue()
    {
        // The hue grows without bound; the shader property is expected to wrap it. The -0.6 w
        // component is kept every frame.
        hueVector.x += Time.deltaTime * speed;
        // Writes to the shared material, so every Image using it changes hue.
        GetComponent<Image>().material.SetVector("_HSVAAdjust", hueVector);
    }
}
