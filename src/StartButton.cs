using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
    public int ButtonIndex;
    public RateController RateController;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ButtonClicked);
    }

    private void ButtonClicked()
    {
        // ButtonIndex tells RateController which star was pressed. Set it per button in the
        // Inspector.
        RateController.StarClicked(ButtonIndex);
    }
}
