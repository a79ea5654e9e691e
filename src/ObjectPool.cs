/*
 * Recycles GameObjects instead of creating and destroying them. Start fills a queue with PoolSize
 * inactive copies parked under this object, Instantiate hands one out active and unparented, and
 * DestroyObject puts it back, at once or after a delay. When the queue runs dry the pool grows by
 * another PoolSize copies, each picked at random if MultipleObjectsToPool is non-empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    [Header("Give in case of single object to pool")]
    public GameObject ObjectToPool;
    public int PoolSize;
    public int RemainingSize;

    [Header("Give in case of multiple objects to pool")]
    public GameObject[] MultipleObjectsToPool;

    private Queue<GameObject> objects;
    private GameObject PoolParent;

    // Use this for initialization
    void Start ()
    {   
        objects = new Queue<GameObject>();
        PoolParent = this.gameObject;
        PoolParent.name = ObjectToPool.name + " Pool[" + PoolSize + "]";
        bool multipleObjects = (MultipleObjectsToPool.Length > 0);
        ConstructPool();
	}
	
	void ConstructPool ()
    {
        bool multipleObjects = (MultipleObjectsToPool.Length > 0);
        for (int i = 0; i < PoolSize; i++)
        {
            GameObject go;
            if(multipleObjects)
                go = Instantiate(MultipleObjectsToPool[Random.Range(0, MultipleObjectsToPool.Length)], new Vector3(-5000, -5000, -5000), Quaternion.identity);
            else
                go = Instantiate(ObjectToPool, new Vector3(-5000,-5000,-5000), Quaternion.identity);

            // Lets objects with AutoDestroyInPool know which pool to return to.
            if (go.GetComponent<AutoDestroyInPool>())
                go.GetComponent<AutoDestroyInPool>().ParentPool = this;
            DestroyObject(go);
        }
	}

    void ExpandPool()
    {
        ConstructPool();
    }

    public GameObject Instantiate(Vector3 Position, Quaternion Rotation)
    {
        // Growth adds PoolSize objects, so with PoolSize 0 the queue stays empty and Dequeue
        // throws.
        if (objects.Count <= 0)
            ExpandPool();

        GameObject G = objects.Dequeue();
        G.transform.position = Position;
        G.transform.rotation = Rotation;
        G.transform.parent = null;

        G.SetActive(true);
        // Set only on handout, so it shows the count after the last Instantiate, not after
        // returns.
        RemainingSize = objects.Count;
        return G;
    }

    public void DestroyObject(GameObject G, float WaitTime=0.0f)
    {
        if (WaitTime <= 0.0f)
        {
            objects.Enqueue(G);
            G.transform.parent = PoolParent.transform;
            G.SetActive(false);
            return;
        }
        // A delayed return runs as a coroutine on this pool, so it stops if the pool's object is
        // deactivated first.
        StartCoroutine(DestroyObj(G, WaitTime));
    }

    IEnumerator DestroyObj(GameObject G, float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        objects.Enqueue(G);
        G.transform.parent = PoolParent.transform;
        G.SetActive(false);
    }
}
