// Stand-in for the FastPool Unity asset (global namespace): not the asset, a small working pool that
// copies its source prefab under the parent it was given.
using UnityEngine;

[System.Serializable]
public class FastPool
{
    public GameObject sourcePrefab;
    Transform parent;

    public void Init(Transform parent) => this.parent = parent;

    public GameObject FastInstantiate()
    {
        var copy = Object.Instantiate(sourcePrefab);
        copy.transform.SetParent(parent);
        return copy;
    }
}
