/*
 * Spawns pickups onto the play field through a second character, Other. Update counts idle time
 * and starts SpawnItem after 5 seconds in which Other is hidden, no item is left (_Item_Remain
 * false) and neither coroutine field is set. SpawnItem gives Other a skin different from the
 * player's and places it just outside the field edge: on a circle for stages 0 and 4, and against
 * one side of a polygon otherwise. It walks Other inward, starts MoveItem, then walks Other out
 * and hides it. MoveItem picks a star or a reward item by weighted chance, rolls and spins it
 * toward a random point inside the field, and leaves _Item_Remain true. _Reset hides everything
 * and clears the shared flag, counters and coroutine fields so the cycle starts over.
 */
using System.Collections;
using UnityEngine;

public class _Game_Manager_3_Item : _Singleton<_Game_Manager_3_Item>
{
    _Game_Data data;

    // 별 아이템
    public GameObject _1_Star_Gold, _2_Star_Slivor, _3_Star_Bronze;

    // 보상 아이템
    [SerializeField]
    GameObject _Item_1_Shield, _Item_2_Potion, _Item_3_Ice, _Item_3_Ice_1_Effect, _Item_4_Laser, _Item_4_Laser_1_Effect;
    /// <summary>
    /// Relative weights of the four reward items, fixed in code; with all at 1, MoveItem gives each
    /// a one-in-four chance.
    /// </summary>
    int _Persent_Item_1_Shield = 1, _Persent_Item_2_Potion = 1, _Persent_Item_3_Ice = 1, _Persent_Item_4_Laser = 1;

    // 현재 해당 아이템이 맵 안에 있는지.
    public bool _Item_Remain = false;


    /// <summary>
    /// Relative weights for gold, silver and bronze stars, set in the Inspector; MoveItem draws an
    /// index below their sum, so a weight of 0 removes that star from the draw.
    /// </summary>
    public int _Persent_int_1_Gold, _Persent_int_2_Silvor, _Persent_int_3_Bronze;

    /// <summary>
    /// Shown on the game-over menu and multiplied there by the bonus video reward; zeroed by
    /// _Reset.
    /// </summary>
    [HideInInspector]
    public int _Number_getStar = 0;

    [SerializeField]
    _Character_Skin_SpriteRenderer Other_Skin;
    [SerializeField]
    GameObject Other;

    /// <summary>
    /// Spawns since the last _Reset; SpawnItem uses Count % 4 to alternate two reward items with
    /// two stars.
    /// </summary>
    int Count = 0;

    /// <summary>
    /// Idle seconds gathered in Update; set back to 0 whenever any spawn condition blocks.
    /// </summary>
    float timer = 0f;

    /// <summary>
    /// 텀이 발생하면 Coroutine_SpawnItem를 시작한다.
    /// Coroutine_SpawnItem 인스턴스는 다른 사람이 퇴장하면 null이 된다.
    /// Coroutine_MoveItem 인스턴스는 이동이 끝나면 혹은 먹으면 자살한다.
    /// </summary>
    Quaternion RandomDirection;
    /// <summary>
    /// Update treats a non-null value as busy, so each coroutine must set its field back to null
    /// when it ends, or spawning stops for good.
    /// </summary>
    IEnumerator Coroutine_SpawnItem, Coroutine_MoveItem;

    void OnDisalbe()
    {
        _Reset();
    }

    /// <summary>
    /// Returns the spawner to idle: every pickup and Other hidden, no item pending, star count
    /// zeroed.
    /// </summary>
    public void _Reset()
    {
        _Item_Remain = false;
        
        // 별 아이템
        _1_Star_Gold.SetActive(false);
        _2_Star_Slivor.SetActive(false);
        _3_Star_Bronze.SetActive(false);

        // 보상 아이템
        _Item_1_Shield.SetActive(false);
        _Item_2_Potion.SetActive(false);
        _Item_3_Ice.SetActive(false); // 단독 활성화 파티클이펙트
        _Item_3_Ice_1_Effect.SetActive(false); // 아이스 남아있는 이펙트
        _Item_4_Laser.SetActive(false);
        _Item_4_Laser_1_Effect.SetActive(false);


        // StopAllCoroutines ends SpawnItem and MoveItem before they reach the lines that null
        // their own fields, so both are nulled by hand here; otherwise Update would stay blocked.
        StopAllCoroutines();
        // Restarting Count makes the next spawn a reward item again.
        Count = 0;
        Coroutine_SpawnItem = null;
        Coroutine_MoveItem = null;

        Other.SetActive(false);

        _Number_getStar = 0;
    }

    void Start()
    {
        data = _Singleton<_Game_Data>._Instance;

        _1_Star_Gold.SetActive(false);
        _2_Star_Slivor.SetActive(false);
        _3_Star_Bronze.SetActive(false);
    }

    /// <summary>
    /// The four checks run in order and each one zeroes timer, so the 5 s delay counts from the
    /// moment the last blocker cleared, not from the previous spawn.
    /// </summary>
    void Update()
    {
        // 수행중이면 타이머 정지
        // 1. 다른 사람이 있으면 타이머 정지
        if (Other.activeSelf == true)
        {
            timer = 0f;
            return;
        }

        // 2. 아이템이 남아있으면 타이머 정지
        if (_Item_Remain == true)
        {
            timer = 0f;
            return;
        }

        // 3. Coroutine_MoveItem 이 남아있으면 타이머 정지
        if (Coroutine_MoveItem != null)
        {
            timer = 0f;
            return;
        }

        // 4. Coroutine_SpawnItem 이 남아있으면 타이머 정지
        if (Coroutine_SpawnItem != null)
        {
            timer = 0f;
            return;
        }

        timer += Time.deltaTime;

        // About five seconds of uninterrupted idle time must pass before the next spawn.
        if (timer < 5f)
        {
            return;
        }
        
        timer = 0f;
        // The field is set before StartCoroutine, so the next Update already sees the spawn as
        // running.
        Coroutine_SpawnItem = SpawnItem();
        StartCoroutine(Coroutine_SpawnItem);
    }

    // 아이템 스폰 시작점으로 이동, 잠시 대기 -> 아이템 스폰 후 이동 -> 제자리 -> 퇴장
    // 4번 중 2번은 보상 아이템, 2번은 별 아이템
    IEnumerator SpawnItem()
    {
        {   // 다른사람
            // Draws a skin index from 2 up to Length - 1, so indices 0 and 1 are never chosen for
            // Other.
            int index_Other = Random.Range(2, _Singleton<_Manager_1_Skin>._Instance.Skin_Player.Length);
            // 중복검사
            if (index_Other == _Singleton<_Data>._Instance.SkinIndex_Player)
            {
                // A clash with the player's skin steps to the next index, wrapping to 2; e.g. with
                // Length 6 and player skin 5, a roll of 5 becomes 6 and wraps to 2.
                index_Other += 1;

                if (index_Other >= _Singleton<_Manager_1_Skin>._Instance.Skin_Player.Length)
                {
                    index_Other = 2;
                }
            }
            
            // 등장
            Other_Skin._Set(index_Other);
            Other_Skin._Set_MaskInterAction_OutSide();
            Other.SetActive(true);
        }


        Vector3 Posi = Vector3.zero;

        // 가장 바깥 원
        int index_Stage = _Singleton<_Data>._Instance.SkinIndex_Stage;
        float Radi = 4.746f; //데이터는 안부른다. 성능상의 이유로 아이템과 플레이어는 서로가 서로를 가진다
        // Round field: Other may appear at any angle, 1.5 units beyond radius Radi.
        if (index_Stage == 0 || index_Stage == 4)
        {
            RandomDirection
                = Quaternion.Euler(0f, 0f,
                Random.Range(0, 360f));

            // RandomDirection * -Vector3.up points outward from the centre, so Posi lies 6.246
            // (4.746 + 1.5) from the origin and Other, given the same rotation, faces inward.
            Posi = RandomDirection * -Vector3.up * (Radi + 1.5f);
            Other.transform.localRotation
                = RandomDirection;
        }
        // 소냐 물고기 서당 서당 서당
        else // 1 2 3 5
        {
            // Polygon field: Num is the side count and Rotation offsets the chosen directions;
            // Other is placed outside the middle of a randomly chosen side.
            int Num = 0;
            float Rotation = 0f;
            switch (index_Stage)
            {
                case 1:
                    Num = 8;
                    break;
                case 2:
                    Num = 5;
                    break;
                case 3: case 5:
                    Num = 6; // 6각
                    Rotation = 30f;
                    break;
            }

            float anglePerSide = 360f / Num;

            RandomDirection
                = Quaternion.Euler(0f, 0f,
                Rotation + anglePerSide * Random.Range(0, Num));

            // halfSide is 90% of half a side, and the outward distance is the apothem plus 1.5.
            // E.g. Num 6: anglePerSide 60, apothem 4.746·cos30° ≈ 4.11, halfSide 4.746·sin30°·0.9
            // ≈ 2.14, so Other stands about 5.61 out, shifted up to ±2.14 along that side.
            float halfSide = Radi * Mathf.Sin(0.5f * anglePerSide * 3.141592f / 180f) * 0.9f;
            Posi = RandomDirection
                * (-Vector3.up * (Radi * Mathf.Cos(0.5f * anglePerSide * 3.141592f / 180f) + 1.5f)
                + new Vector3(Random.Range(-halfSide, halfSide), 0f, 0f));
            Other.transform.localRotation
                = RandomDirection;
            
        }

        // 시작 구간으로 이동
        Other.transform.position = Posi;

        float MoveDistance = 1.5f;
        // MoveSpeed works out to 1 unit per second, so the walk-in takes 1.5 s and the later
        // walk-out 1.2 s.
        float MoveSpeed = MoveDistance / 1.5f;

        // The last frame's step can overshoot, which is why the position is snapped after the
        // loop.
        while (MoveDistance > 0f)
        {
            yield return null;

            Other.transform.position
                += RandomDirection * Vector3.up * MoveSpeed * Time.deltaTime;
            MoveDistance -= MoveSpeed * Time.deltaTime;
        }

        // 시작 위치 고정.
        Other.transform.position = Posi + RandomDirection * Vector3.up * 1.5f;


        // 스타 / 아이템
        bool isStar = true;
        // Count 0 and 1 give reward items, 2 and 3 give stars, and the cycle repeats from 4.
        if (Count % 4 <= 1)
        {
            isStar = false;
        }
        Count++;

        // The item is launched from Other's current position; SpawnItem then waits 1 s and walks
        // Other back out while the item keeps rolling.
        Coroutine_MoveItem = MoveItem(isStar);
        StartCoroutine(Coroutine_MoveItem);

        yield return new WaitForSeconds(1f);

        // 다른 사람 퇴장
        MoveDistance = 1.2f;
        // The walk-out uses the same speed in the opposite direction and is not snapped, since the
        // next spawn sets Other's position again.
        while (MoveDistance > 0f)
        {
            yield return null;

            Other.transform.position
                -= RandomDirection * Vector3.up * MoveSpeed * Time.deltaTime;
            MoveDistance -= MoveSpeed * Time.deltaTime;
        }

        Other.SetActive(false);

        // Clearing this field lets Update resume counting, once the item is also gone.
        Coroutine_SpawnItem = null;
    }

    // 아이템 등장, 굴러굴러(랜덤방향으로 이동)
    // 1. 굴러가다 게임오버되면 자살
    // 2. 다른 곳 굴러가다 멈추면 자살
    // 3. 먹으면 자살
    IEnumerator MoveItem(bool isStar)
    {
        GameObject item = null;

        // 아이템 활성화
        _Item_Remain = true;

        if (isStar)
        {
            // Weighted pick: index falls in [0, sum); e.g. weights 1, 3, 6 give gold for 0, silver
            // for 1 to 3 and bronze for 4 to 9.
            int index = Random.Range(0, _Persent_int_1_Gold + _Persent_int_2_Silvor + _Persent_int_3_Bronze);
            
            // 1.
            if (index < _Persent_int_1_Gold)
            {
                item = _1_Star_Gold;
            }
            // 2.
            else if (index < _Persent_int_1_Gold + _Persent_int_2_Silvor)
            {
                item = _2_Star_Slivor;
            }
            // 3.
            else
            {
                item = _3_Star_Bronze;
            }
        }
        else // Shield, Potion, Ice, Laser
        {
            int index = Random.Range(0, 
                _Persent_Item_1_Shield + _Persent_Item_2_Potion + _Persent_Item_3_Ice + _Persent_Item_4_Laser);

            if (index < _Persent_Item_1_Shield)
            {
                item = _Item_1_Shield;
            }
            else if (index < _Persent_Item_1_Shield + _Persent_Item_2_Potion)
            {
                item = _Item_2_Potion;
            }
            else if (index < _Persent_Item_1_Shield + _Persent_Item_2_Potion + _Persent_Item_3_Ice)
            {
                item = _Item_3_Ice;
            }
            else
            {
                item = _Item_4_Laser;
                // Before it is shown, the laser also receives the point 1.5 units back along
                // Other's up axis and Other's local rotation.
                item.GetComponent<_Game_Item_5_Laser>()._Set_Posi_Rota(Other.transform.position - Other.transform.up * 1.5f, Other.transform.localRotation);
            }
        }


        // Each item starts at Other's position with its rotation cleared, then is activated.
        item.transform.position = Other.transform.position;
        item.transform.localEulerAngles = Vector3.zero;
        item.SetActive(true);


        // 이동 및 회전 시행
        float MoveSpeed = 5f;


        // The target is a random point within 75% of the player's field radius around the origin;
        // subtracting the item's position turns it into the travel vector from the item.
        Vector3 Direc_ItemMove =
            Quaternion.Euler(0f, 0f,
            Random.Range(0, 360f)) 
            * Vector3.up
            * Random.Range(0, _Singleton<_Game_Data>._Instance.Player.Field_Radi * 0.75f) 
            - item.transform.position;

        float MoveDistance = Direc_ItemMove.magnitude;
        float MoveTime = MoveDistance / MoveSpeed;
        // The spin speed makes the total turn a whole number of half turns: e.g. distance 4 gives
        // MoveTime 0.8 s, (int)2.4 = 2, so 360° in all at 450°/s. A trip under 1/3 s does not
        // spin.
        float RotateSpeed = (int)(MoveTime * 3f) * 180f / MoveTime;

        // 초기화
        Direc_ItemMove = Direc_ItemMove.normalized;
        while (MoveDistance > 0f)
        {
            yield return null;

            // If the item is taken or cleared while still rolling, it stops moving and the roll is
            // marked finished.
            if (_Item_Remain == false)
            {
                Coroutine_MoveItem = null;
                yield break;
            }

            item.transform.position += Direc_ItemMove * MoveSpeed * Time.deltaTime;
            MoveDistance -= MoveSpeed * Time.deltaTime;

            float zRota = item.transform.localEulerAngles.z;
            zRota += RotateSpeed * Time.deltaTime;

            item.transform.rotation =
                Quaternion.Euler(0f, 0f, zRota);
        }

        // 회전 고정
        item.transform.localEulerAngles = Vector3.zero;

        // The item stays on the field with _Item_Remain still true, so the spawner stays paused
        // until it is taken or its lifetime runs out.
        Coroutine_MoveItem = null;
    }
}
