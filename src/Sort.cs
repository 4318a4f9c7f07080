/*
 * Copies this object's renderer sorting layer and order onto every descendant, depth-first, so the
 * whole hierarchy draws at the same depth.
 */
using UnityEngine;

public class Sort : MonoBehaviour
{
    private void Start()
    {
        if (transform.childCount > 0)
        {
            SetChildrenLayers(transform, renderer.sortingLayerName, renderer.sortingOrder);
        }
    }


    private void SetChildrenLayers(Transform parent, string layerName, int order)
    {
        foreach (Transform child in parent)
        {
            child.renderer.sortingLayerName = layerName;
            child.renderer.sortingOrder = order;
            if (child.childCount > 0)
            {
                // Recursion is needed because foreach over a Transform yields only its direct
                // children.
                SetChildrenLayers(child, layerName, order);
            }
        }
    }
}
