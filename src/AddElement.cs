/*
 * Wires its Button so each click clones the layout element prefab and pushes the copy onto the
 * first ScrollSnap found under the enclosing Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddElement : MonoBehaviour
{
    [SerializeField] private LayoutElement layoutElementPrefab;

    public void Awake()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            var canvas = GetComponentInParent<Canvas>();
            var scrollsnap = canvas.GetComponentInChildren<ScrollSnap>();
            var newLayoutElement = Instantiate(layoutElementPrefab);
            scrollsnap.PushLayoutElement(newLayoutElement);
        });
    }
}
