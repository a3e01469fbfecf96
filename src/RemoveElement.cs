/*
 * Wires its Button so each click finds the first ScrollSnap under the enclosing Canvas and calls
 * PopLayoutElement on it, the counterpart of AddElement.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveElement : MonoBehaviour
{
    [SerializeField] private LayoutElement layoutElementPrefab;

    public void Awake()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            var canvas = GetComponentInParent<Canvas>();
            var scrollsnap = canvas.GetComponentInChildren<ScrollSnap>();
            scrollsnap.PopLayoutElement();
        });
    }
}
