using UnityEngine;

public class SlideBackground : MonoBehaviour
{
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MoveSpriteToLeft();
    }

    private void MoveSpriteToLeft()
    {
        // Moves Speed units per second to the left along the object's own axes, independent of
        // frame rate.
        transform.Translate(Vector2.left * Time.deltaTime * Speed);
    }
}
