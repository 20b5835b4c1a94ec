/*
 * Copies a component's game object and places the copy under the original's parent with the same
 * world position, rotation and local scale. It then returns the copy's matching component.
 */
using UnityEngine;

public static class MonobehaviourExtenstions
{
    public static MonoBehaviour Duplicate(this MonoBehaviour objToDuplicate)
    {
        MonoBehaviour objectDuplicated = MonoBehaviour.Instantiate(objToDuplicate) as MonoBehaviour;
        objectDuplicated.gameObject.transform.parent = objToDuplicate.transform.parent;
        objectDuplicated.gameObject.transform.position = objToDuplicate.transform.position;
        objectDuplicated.gameObject.transform.rotation = objToDuplicate.transform.rotation;
        objectDuplicated.gameObject.transform.localScale = objToDuplicate.transform.localScale;
        return objectDuplicated;
    }
}
