/*
 * On Awake, sets each grid cell to the screen's pixel width and height.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapScaler : MonoBehaviour
{
    public GridLayoutGroup GridLayoutGroup;

    void Awake()
    {
        GridLayoutGroup.cellSize = new Vector2(Screen.width, Screen.height);
    }
}
