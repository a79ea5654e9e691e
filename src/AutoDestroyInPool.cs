using System.Collections;
using UnityEngine;

// Returns a pooled object to its ObjectPool LifeTime seconds after each handout.
public class AutoDestroyInPool : MonoBehaviour
{
    [HideInInspector]
    public ObjectPool ParentPool;
    public float LifeTime = 2.0f;

    void OnEnable()
    {
        StartCoroutine(ReturnToPool());
    }

    IEnumerator ReturnToPool()
    {
        yield return new WaitForSeconds(LifeTime);
        ParentPool.DestroyObject(gameObject);
    }
}
