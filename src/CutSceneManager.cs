using UnityEngine;
using WelviRa;

[System.Serializable]
public class CutSceneEntity
{
    public GameObject CutSceneHolder; //Holds the CutSceneGroup

    public int MissionIndex;

    public int CutSceneIndex;

    public CutSceneCamera CutSceneCamera;

    public string Name = "Level i CutScene j";
}

public class CutSceneManager : MonoBehaviour {

    public static CutSceneManager Instance;

    public CutSceneEntity[] CutScenes;

    public CutSceneCamera currentCutScene;

    [SerializeField]
    bool ParentSpawned = false;

	// Use this for initialization
	void Start () {
        // The single instance persists across scene loads; the copy that a later load brings is dropped.
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this.gameObject);
	}
	
    /// <summary>
    /// Instantiates the holder of the first entry for the current mission, once per call; a mission
    /// with no entry binds nothing. Cameras then bind in array order while CutSceneIndex equals a
    /// running counter. Entries listed 0,1,2 bind cameras 0,1,2, but entries listed 1,0 bind only camera 0.
    /// </summary>
    public void SpawnCutScenes()
    {
        GameObject cts = null;
        if (!ParentSpawned)
        {
            foreach (var cut in CutScenes)
            {
                if (cut.MissionIndex == Constants.CurrentMissionIndex && !ParentSpawned)
                {
                    cts = Instantiate(cut.CutSceneHolder, Vector3.zero, Quaternion.identity);
                    ParentSpawned = true;
                }
            }
        }

        if (!cts)
        {
            return;
        }
        var cameras = (cts.GetComponent<CutSceneGroup>());

        int i=0;

        foreach (var cut in CutScenes)
        {
            if (cut.MissionIndex == Constants.CurrentMissionIndex && cut.CutSceneIndex==i)
            {
                cut.CutSceneCamera = cameras.totalCameras[i++];
            }
        }
        // The manager outlives the city's load, so the next mission spawns its own holder.
        ParentSpawned = false;
    }

    /// <summary>
    /// True when an entry exists for the current mission and cut scene indices in Constants.
    /// </summary>
    public bool HasNextCutScene()
    {
        foreach (var cut in CutScenes)
        {
            if (cut.MissionIndex == Constants.CurrentMissionIndex &&
                cut.CutSceneIndex == Constants.CurrentCutSceneIndex)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first matching entry, or null if none matches.
    /// </summary>
    public CutSceneEntity GetCutScene(int MissionIndex, int CutSceneIndex)
    {
        foreach (var cut in CutScenes)
        {
            if (cut.MissionIndex == MissionIndex && cut.CutSceneIndex == CutSceneIndex)
            {
                return cut;
            }
        }

        return null;
    }

    /// <summary>
    /// The entity's camera must already be bound by SpawnCutScenes. currentCutScene is set before
    /// any scene change. Cameras outside the main scene load their scene; main-scene cameras are
    /// just activated.
    /// </summary>
    public void ProcessCutSceneCamera(CutSceneEntity entity)
    {
        CutSceneCamera cutScene = entity.CutSceneCamera;
        currentCutScene = cutScene;

        if (cutScene.SceneName != SceneName.main)
        {
            GTTSceneManager.instance.ChangeScene(cutScene.SceneName);
        }
        else
        {
            cutScene.gameObject.SetActive(true);
        }
    }
}
