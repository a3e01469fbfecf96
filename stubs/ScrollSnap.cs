// Stand-in for the ScrollSnap Unity asset (global namespace): not the asset, a plain holder of pages;
// nothing scrolls or snaps.
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnap : MonoBehaviour
{
    public void PushLayoutElement(LayoutElement element) => element.transform.SetParent(transform);

    public void PopLayoutElement()
    {
        if (transform.childCount > 0) Destroy(transform.GetChild(transform.childCount - 1).gameObject);
    }
}
