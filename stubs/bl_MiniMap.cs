// Stand-in for the bl_MiniMap asset, which can't be had here: the minimap keeps over its target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    GameObject target;

    public void SetTarget(GameObject newTarget) { target = newTarget; }

    void Update()
    {
        if (target) transform.position = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
    }
}
