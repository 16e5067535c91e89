/*
 * Spawns decorative background objects for the current stage and removes them when the stage
 * changes. Each frame, Update first compares the saved stage index with _Data and clears old
 * objects on a change. It then spawns the current stage's objects if none are tracked, then
 * toggles the penguin water effect. BackgroundObject is the tracking reference: while it is
 * non-null nothing new spawns, and once it is destroyed a new set appears on a later frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Main_Manager_6_BackgroundObject : _Singleton<_Main_Manager_6_BackgroundObject>
{
    public GameObject Prefab_0_Dock;
    public GameObject[] Prefab_1_Fish;
    public GameObject Prefab_2_Bird;
    public GameObject Prefab_3_Penguin;
    public GameObject Prefab_4_Light;
    public GameObject Prefab_5_Meteor;

    public GameObject Hierarchy_SpawnPosition_Bird;
    public GameObject Hierarchy_SpawnPosition_Fish0;
    public GameObject Hierarchy_SpawnPosition_Fish1;
    public GameObject Hierarchy_Dock_Point0;
    public GameObject Hierarchy_Dock_Point1;
    public GameObject Hierarchy_Penguin_Point_Sliding;
    public GameObject Hierarchy_Penguin_Point_Diving;
    public GameObject Hierarchy_Penguin_Mask;
    public GameObject Hierarchy_Penguin_Water;
    public GameObject[] Hierarchy_SpawnPositions_Light;
    public GameObject[] Hierarchy_Meteor_Start;

    public Renderer Hierarchy_Penguin_Mask_Renderer;

    /// <summary>
    /// Seconds accumulated toward the next bird flock; used only on stage 2.
    /// </summary>
    float SpawnBird_timer;
    public float SpawnBird_TimeInterval;
    public int SpawnBird_Number;

    /// <summary>
    /// Starts at -1 so that the first Update takes the stage-change path for any non-negative stage
    /// index.
    /// </summary>
    int stageIndex = -1;
    /// <summary>
    /// Tracks one spawned object per set; when several are made, only the first is stored, so the
    /// set respawns once that one is gone.
    /// </summary>
    GameObject BackgroundObject;

    public Renderer renderer_Penguin;

    void Start()
    {
        Hierarchy_Penguin_Mask.SetActive(false);
        Hierarchy_Penguin_Water.SetActive(false);
		Hierarchy_Penguin_Mask_Renderer = Hierarchy_Penguin_Mask.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        _1_Check_StageIndex();
        _3_ControlObject();
        _4_Penguin_Check_Effect();
    }



    void _1_Check_StageIndex()
    {
        if(stageIndex != _Singleton<_Data>._Instance.SkinIndex_Stage)
        {
            Hierarchy_Penguin_Mask.SetActive(false);
            Hierarchy_Penguin_Water.SetActive(false);
            stageIndex = _Singleton<_Data>._Instance.SkinIndex_Stage;
            // Stage 3 alone uses the mask; the water stays off until the penguin effect check
            // turns it on.
            if (stageIndex == 3)
            {
                Hierarchy_Penguin_Mask.SetActive(true);
            }

            _2_Clear_Stage();
        }
    }
    public void _2_Clear_Stage()
    {
        // Removes every object carrying a _Main_BackgroundObject component. Destroy takes effect
        // at the end of the frame, so BackgroundObject is still non-null during this Update and
        // the new stage's objects spawn on a following frame.
        _Main_BackgroundObject[] Objects = FindObjectsOfType(typeof(_Main_BackgroundObject)) as _Main_BackgroundObject[];
        int max = Objects.Length;
        for(int i = 0; i < max; i++)
        {
            Destroy(Objects[i].gameObject);
        }
    }

    

    void _3_ControlObject()
    {
        if (BackgroundObject != null)
            return;

        // Birds never set BackgroundObject, so this branch runs every frame and spawns on a timer
        // instead of once.
        if (stageIndex == 2)
        {
            SpawnBird_timer += Time.deltaTime;
            if (SpawnBird_timer >= SpawnBird_TimeInterval)
            {
                // Subtracting keeps the overshoot: with an interval of 3 and a timer of 3.02, the
                // next flock comes 2.98 seconds later.
                SpawnBird_timer -= SpawnBird_TimeInterval;
                for (int i = 0; i < 5; i++)
                {
                    GameObject Bird = Instantiate(Prefab_2_Bird);
                    float range = 2f;
                    // Each of the five birds is placed at a random offset of up to 2 units on x
                    // and y from the spawn point.
                    Bird.transform.position = 
                        Hierarchy_SpawnPosition_Bird.transform.position
                        + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
				}
            }
        }
        else if (stageIndex == 1)
        {
            BackgroundObject = Instantiate(Prefab_1_Fish[0], Hierarchy_SpawnPosition_Fish0.transform.position, Quaternion.identity);
            // Only the first fish is tracked, so the pair respawns when that one is destroyed.
            Instantiate(Prefab_1_Fish[1], Hierarchy_SpawnPosition_Fish1.transform.position, Quaternion.identity);
        }
        else if (stageIndex == 0)
        {
            BackgroundObject = Instantiate(Prefab_0_Dock);
            BackgroundObject.transform.position = Hierarchy_Dock_Point0.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_2_Dock>()
                ._0_TwoPointSet(
                    Hierarchy_Dock_Point0.transform.position,
                    Hierarchy_Dock_Point1.transform.position);
        }
        else if (stageIndex == 3)
        {
            BackgroundObject = Instantiate(Prefab_3_Penguin);
            BackgroundObject.transform.position = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Sliding = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Diving = Hierarchy_Penguin_Point_Diving.transform.position;
            // Cached for the water check, which compares this child's bounds with the mask.
            renderer_Penguin = BackgroundObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        else if (stageIndex == 4) // 발전소
        {
            int Max = Hierarchy_SpawnPositions_Light.Length;
            for(int i = 0; i < Max; i++)
            {
                GameObject TempObject = Instantiate(Prefab_4_Light);
                if(i == 0)
                    BackgroundObject = TempObject;

                // Each light is parented to its spawn point and placed at its origin, so it moves
                // with that point.
                TempObject.transform.SetParent(Hierarchy_SpawnPositions_Light[i].transform);
                TempObject.transform.localPosition = Vector3.zero;
            }
        }
        else if (stageIndex == 5) // 우주
        {
            for (int i = 0; i < Hierarchy_Meteor_Start.Length; i++)
            {
                GameObject TempObject = Instantiate(Prefab_5_Meteor);
                if (i == 0)
                    BackgroundObject = TempObject;

                TempObject.transform.SetParent(Hierarchy_Meteor_Start[i].transform);
                TempObject.transform.localPosition = Vector3.zero;
            }
        }

    }

    void _4_Penguin_Check_Effect()
    {
        if (stageIndex != 3)
            return;

        if (BackgroundObject == null)
            return;

        if (renderer_Penguin == null)
            return;

        bool isContained = false;
        // Water shows only while the penguin overlaps the mask and its top is above the mask's
        // top. For example, with the mask top at 1.0, a penguin top of 1.2 turns the water on and
        // a penguin top of 0.8 turns it off.
        if (Hierarchy_Penguin_Mask_Renderer.bounds.Intersects(renderer_Penguin.bounds))
        {
            if (Hierarchy_Penguin_Mask_Renderer.bounds.max.y < renderer_Penguin.bounds.max.y)
            {
                isContained = true;
            }
            else
            {
                isContained = false;
            }
        }
        else
        {
            isContained = false;
        }

        if (Hierarchy_Penguin_Water.activeSelf != isContained)
        {
            Hierarchy_Penguin_Water.SetActive(isContained);
        }

    }
}
