/*
 * Drives the arrow-attack game loop on a single persistent component. Update starts a "free"
 * coroutine that fires arrows from 32 jittered points on the field edge. When enough of those
 * arrows are gone, the free coroutine calls Pattern_Numbering, which picks one of sixteen named
 * patterns at random for the current stage tier, or the next pattern in order in debug mode. Each
 * pattern ends by starting WaitArrowRemain. That coroutine waits on either a remaining-arrow
 * threshold or a fixed time, then clears Coroutine, so the next Update starts another free round
 * one level harder. Arrows come from a ring-searched pool that grows with Instantiate when no slot
 * is free. Every spawn raises two counters that the wait conditions compare against.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Game_Manager_2_Arrow : _Singleton<_Game_Manager_2_Arrow>
{
    /// <summary>
    /// Its children are the per-pattern debug buttons; Awake collects them in child order, so child
    /// i selects pattern i + 1.
    /// </summary>
    public _Button Debug_Button_ShowList;    // Pattern 확인버튼.
    private _Button[] Debug_Button_Patterns; // Pattern 모음.
    
    /// <summary>
    /// 0 means debug mode is waiting for a pattern button, and Update_CheckCoroutine starts nothing
    /// while it stays 0.
    /// </summary>
    private int Pattern_Number = 1; // 조각 화살.
    /// <summary>
    /// Level passed to the pattern chosen in debug mode; it advances 1 to 5 and then rolls over to
    /// the next pattern number.
    /// </summary>
    private int Pattern_Level = 1;
    /// <summary>
    /// Level given to Pattern_Free in normal play; it rises by one every time a free round is
    /// started and is only reset by _Reset outside debug mode.
    /// </summary>
    private int Pattern_Level_Free = 1;

    /// <summary>
    /// The one sequence currently being driven: a free round, a pattern, or WaitArrowRemain. Null
    /// is the signal for Update_CheckCoroutine to start the next free round.
    /// </summary>
    private IEnumerator Coroutine;
    /// <summary>
    /// Candidate pattern iterators for one pick; rebuilt and cleared inside every call to
    /// Pattern_Numbering.
    /// </summary>
    private List<IEnumerator> list_Pattern = new List<IEnumerator>();

    /// <summary>
    /// Counts arrows spawned since it was last zeroed. The wait code then replaces it with a
    /// fraction of that count and uses the result as a threshold.
    /// </summary>
    private int Number_Arrow_NextStage; // 다음 화살 생성되는 기준 숫자.
    /// <summary>
    /// Raised by one for every arrow spawned or readied here; the wait loops hold until it drops to
    /// the threshold.
    /// </summary>
    public int _Number_Arrow_Remain; // 현재 화살 숫자.

    private bool isDebuging;

    /// <summary>
    /// Number of patterns picked so far plus one, capped at 15. It selects which tiers
    /// Pattern_Numbering draws from.
    /// </summary>
    private int Step_Stage; // 스테이지별 화살 패턴 갯수.

    private _Game_Data data;
    private _Manager_1_Skin mSkin;

    public GameObject Prefab_Arrow;        // 화살.
    public GameObject Hierarchy_Pool_Arrow;
    /// <summary>
    /// Filled in Start from the children of Hierarchy_Pool_Arrow, then grown by CreateArrow and
    /// CreateArrow_Ready when every slot is busy.
    /// </summary>
    public List<_Game_Arrow_1_Data> Pool_Arrow = new List<_Game_Arrow_1_Data>(); // 화살창고.
    /// <summary>
    /// Kept equal to Pool_Arrow.Count by the two create methods; it bounds the ring search.
    /// </summary>
    private int Pool_Range;
    /// <summary>
    /// Spawn radius, set to 1.2 times the player's field radius on the first Update. While it is
    /// still 0, _RemoveAllArrow does nothing.
    /// </summary>
    private float Distance;
    
    /// <summary>
    /// Spawn points of the current free round; each point is removed once it is used, so it cannot
    /// be reused in that round.
    /// </summary>
    private List<Vector3> listPosi = new List<Vector3>();
    /// <summary>
    /// Pool slot handed out most recently; the next search starts just after it.
    /// </summary>
    private int index_Last;

	// 시간 측정용.
	public Text Debug_Text_Interval;
	/// <summary>
	/// Cached waits handed out by delayTime and Delay, so yielding does not construct a new
	/// WaitForSeconds each time.
	/// </summary>
	private WaitForSeconds Delay_1 = new WaitForSeconds(1f);
	private WaitForSeconds Delay_05 = new WaitForSeconds(0.5f);
	private WaitForSeconds Delay_01 = new WaitForSeconds(0.1f);
	private WaitForSeconds Delay_005 = new WaitForSeconds(0.05f);
	private WaitForSeconds Delay_001 = new WaitForSeconds(0.01f);
    
#region 초기화.
    /// <summary>
    /// Hides every debug pattern button before the first frame, then clears the state. Distance is
    /// still 0 here, so the pool cleanup inside _Reset returns at once.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        int Range = Debug_Button_ShowList.transform.childCount;
        Debug_Button_Patterns = new _Button[Range];
        for (int i = 0; i < Range; i++)
        {
            Debug_Button_Patterns[i] = Debug_Button_ShowList.transform.GetChild(i).GetComponent<_Button>();
            Debug_Button_Patterns[i].gameObject.SetActive(false);
        }

        _Reset();
    }

    /// <summary>
    /// Returns arrows to the pool, stops every coroutine and zeroes the counters and stage. In
    /// debug mode it leaves the pattern number and levels alone, so a chosen debug pattern survives
    /// the reset.
    /// </summary>
    public void _Reset()
    {
        _RemoveAllArrow(false);

        StopAllCoroutines();
        Coroutine = null;

        Number_Arrow_NextStage = 0;
        _Number_Arrow_Remain = 0;
        Step_Stage = 1;

        if (isDebuging == false)
        {
            Pattern_Number = 1;
            Pattern_Level = 1;
            Pattern_Level_Free = 1;
        }
    }

    /// <summary>
    /// Takes the singletons and fills the pool from the existing children of Hierarchy_Pool_Arrow.
    /// </summary>
    private void Start()
    {
        data = _Game_Data._Instance;
		mSkin = _Manager_1_Skin._Instance;
        Pool_Range = Hierarchy_Pool_Arrow.transform.childCount;
        for (int i = 0; i < Pool_Range; i++)
        {
            Pool_Arrow.Add(Hierarchy_Pool_Arrow.transform.GetChild(i).GetComponent<_Game_Arrow_1_Data>());
        }
    }
	#endregion

	#region 업데이트.
	/// <summary>
	/// Debug input is handled first, so a pattern started by a button press sets Coroutine before
	/// the free-round check runs in the same frame.
	/// </summary>
	private void Update()
    {
        Update_Debug_Pattern();
        Update_CheckCoroutine();
    }

    private void Update_Debug_Pattern()
    {
        int Range = Debug_Button_Patterns.Length;

        // Opening the list enters debug mode, clears everything and parks the loop at pattern 0
        // until a pattern button is pressed.
        if (Debug_Button_ShowList._CheckTouch() == true)
        {
            isDebuging = true;
            _Reset();
            Pattern_Number = 0;
            for (int i = 0; i < Range; i++)
            {
                Debug_Button_Patterns[i].gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < Range; i++)
        {
            // The button order gives the pattern number. Pattern_Numbering then starts that
            // pattern at level 1 directly, without a free round before it.
            if (Debug_Button_Patterns[i]._CheckTouch() == true)
            {
                Pattern_Number = i + 1;
                Pattern_Level = 1;
                Pattern_Numbering();

                for (int j = 0; j < Range; j++)
                {
                    Debug_Button_Patterns[j].gameObject.SetActive(false);
                }
                break;
            }
        }
    }
    
    /// <summary>
    /// Starts a new free round only when no sequence is running, the game is not paused, and debug
    /// mode is not waiting for a selection.
    /// </summary>
    private void Update_CheckCoroutine()
    {
        if (Coroutine != null ||
            (Pattern_Number == 0 && isDebuging == true))
            return;

        // Distance is worked out here, not in Start, and stays fixed after the first time.
        if (Distance == 0)
            Distance = _Game_Data._Instance.Player.Field_Radi * 1.2f;

        if (Time.timeScale == 0f)
            return;

        // Zeroed so the free round's threshold counts only its own arrows.
        Number_Arrow_NextStage = 0;
        if (isDebuging == false)
            Coroutine = Pattern_Free(Pattern_Level_Free);
        else
            Coroutine = Pattern_Free(35);
        StartCoroutine(Coroutine);
        Pattern_Level_Free++;
    }
	#endregion

	#region 가운데서 정해진 패턴으로 무작위 생성.
	/// <summary>
	/// Fires two rounds. Each round has four single aimed arrows with a wait after each, then a
	/// paired burst with one wait. Finally it waits until at most a quarter of its arrows remain
	/// and hands over to Pattern_Numbering.
	/// </summary>
	private IEnumerator Pattern_Free(int Lv)
    {
        // When paused, this waits a single frame and then continues; it does not loop.
        if (Time.timeScale == 0f)
            yield return null;

        // The player's transform is kept, not its position, so each arrow below aims at where the
        // player is at the moment it spawns.
        Transform Target = data.Player.transform;
        // DelayTime is 1.3 s at level 1 and drops 0.05 s per level, e.g. 1.1 s at level 5. From
        // about level 6 the check snaps it to 1 s.
        var DelayTime = 1.3f - 0.05f * (Lv - 1);
        if (DelayTime <= 1f + 0.05f)
            DelayTime = 1f;

        float time_Remain = 0;
        var DebugLogCount = 1;

        // 32 slots, 11.25 degrees apart. Each round uses 4 + 2 × number_Arrow slots, at most 12,
        // so the 24 used across both rounds never run out.
        SpawnArrow_SetPosi(32); // 32등분.

        for(int i = 0; i < 2; i++)
        {
            // 작은 선형.
            for (int j = 0; j < 4; j++)
            {
                // Speeds 2, 3, 4, 5. The spread is j times a random number in [-5, 5], so the
                // first arrow of each group aims straight at the player.
                CreateArrow(SpawnArrow_GetRandomPosi(), j + 2, Target.position, j * Random.Range(-5f, 5f));
                DebugLogCount++;
                
                time_Remain = DelayTime;
                while (time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);

                // From level 6, each wait shrinks the next one by 3% per level above 5. Level 6
                // multiplies by 0.97 each time; the 0.1 s floor stops the value from reaching zero
                // or going negative.
                if (Lv >= 6)
                {
                    DelayTime *= 1 - 0.03f * (Lv - 5);
                    if (DelayTime < 0.1f)
                        DelayTime = 0.1f;
                }
            }

            // 선형.
            var zRota = Quaternion.Euler(0, 0, Random.Range(0, 360f));
            var Speed = 4f;
            var number_Arrow = 3;
            var Speed_Min = 2f;

            // Levels 1–2: speeds 4, 3, 2 with Speed_Min 2. Level 3: 5, 4, 3. Level 4: 6, 5, 4.
            // From level 5 the speed caps at 6 and a fourth pair is added: 6, 5, 4, 3 with
            // Speed_Min 3.
            if (Lv > 2)
            {
                Speed += (Lv - 2);
                if (Speed > 6f)
                {
                    Speed = 6f;
                    number_Arrow = 4;
                }
                Speed_Min = Speed - number_Arrow + 1;
            }
            for (int j = 0; j < number_Arrow; j++)
            {
                // The random spread scales with how far the speed is above Speed_Min, so the
                // slowest pair flies straight at the player.
                CreateArrow(zRota * SpawnArrow_GetRandomPosi(), Speed, Target.position, (Speed - Speed_Min) * Random.Range(-5f, 5f));
                CreateArrow(zRota * SpawnArrow_GetRandomPosi(), Speed, Target.position, (Speed - Speed_Min) * Random.Range(-5f, 5f));
                Speed--;
            }
            
            time_Remain = DelayTime;
            while (time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);

            if (Lv >= 6)
            {
                DelayTime *= 1 - 0.03f * (Lv - 5);
                if (DelayTime < 0.1f)
                    DelayTime = 0.1f;
            }
        }

        // Example: level 1 fires 8 single arrows plus 2 × 6 paired ones, 20 in all. The threshold
        // becomes 5, so the next pattern waits until at most 5 arrows are left.
        Number_Arrow_NextStage = (int)(Number_Arrow_NextStage * 0.25f);
        yield return null;

        while (_Number_Arrow_Remain > Number_Arrow_NextStage)
            yield return null;
        
        // Coroutine still holds this iterator, so the stop inside Pattern_Numbering ends this free
        // round; nothing follows in this method anyway.
        Pattern_Numbering();
    }
    #endregion

    #region 화살 패턴.
    /// <summary>
    /// Chooses and starts the next pattern. In normal play it picks uniformly from the tier lists
    /// for Step_Stage. In debug mode it runs Pattern_Number at Pattern_Level and then steps through
    /// levels 1–5 of every pattern in turn.
    /// </summary>
    private void Pattern_Numbering()
    {
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
        }

        // 일반.
        if (isDebuging == false)
        {
            // Stages 1–3 draw from tiers 3–5 (42 entries), stages 4–6 from tiers 3–6 (55), and
            // stages 7–10 from tiers 5–8 (45). After that, tiers 7–10 give 21 entries. A pattern
            // listed in two tiers is more likely to be picked.
            list_Pattern.Clear();
            {
                if (Step_Stage <= 3)
                {
                    Add_PatternList(3);
                    Add_PatternList(4);
                    Add_PatternList(5);
                }
                else if (Step_Stage <= 6)
                {
                    Add_PatternList(3);
                    Add_PatternList(4);
                    Add_PatternList(5);
                    Add_PatternList(6);
                }
                else if (Step_Stage <= 10)
                {
                    Add_PatternList(5);
                    Add_PatternList(6);
                    Add_PatternList(7);
                    Add_PatternList(8);
                }
                else
                {
                    Add_PatternList(7);
                    Add_PatternList(8);
                    Add_PatternList(9);
                    Add_PatternList(10);
                }
            }

            // Iterator bodies only run when stepped, so the entries dropped by the Clear below
            // never spawn anything.
            var index = Random.Range(0, list_Pattern.Count);
            Coroutine = list_Pattern[index];
            list_Pattern.Clear();
        }
        
        // Step_Stage also advances in debug mode, although there it does not affect the choice.
        if(Step_Stage < 15)
            Step_Stage++;

        if (isDebuging == true)
        {
            switch (Pattern_Number)
            {
                case 1: Coroutine = Pattern1(Pattern_Level); break;
                case 2: Coroutine = Pattern2(Pattern_Level); break;
                case 3: Coroutine = Pattern3(Pattern_Level); break;
                case 4: Coroutine = Pattern4(Pattern_Level); break;
                case 5: Coroutine = Pattern5(Pattern_Level); break;
                case 6: Coroutine = Pattern6(Pattern_Level); break;
                case 7: Coroutine = Pattern7(Pattern_Level); break;
                case 8: Coroutine = Pattern8(Pattern_Level); break;
                case 9: Coroutine = Pattern9(Pattern_Level); break;
                case 10: Coroutine = Pattern10(Pattern_Level); break;
                case 11: Coroutine = Pattern11(Pattern_Level); break;
                case 12: Coroutine = Pattern12(Pattern_Level); break;
                case 13: Coroutine = Pattern13(Pattern_Level); break;
                case 14: Coroutine = Pattern14(Pattern_Level); break;
                case 15: Coroutine = Pattern15(Pattern_Level); break;
                case 16: Coroutine = Pattern16(Pattern_Level); break;
            }

            // 다음 패턴.
            Pattern_Level++;
            if (Pattern_Level > 5)
            {
                Pattern_Level = 1;
                Pattern_Number++;
                if (Pattern_Number > 16)
                {
                    Pattern_Number = 1;
                }
            }
        }

        // The counter is zeroed just before the pattern starts, so its later threshold counts only
        // that pattern's arrows.
        if (Coroutine != null)
        {
            Number_Arrow_NextStage = 0;
            StartCoroutine(Coroutine);
        }
    }

    // 다음 패턴을 실행해도 되는 조건.
    private IEnumerator WaitArrowRemain(int Lv, int PatternIndex)
    {
        if (Time.timeScale == 0f)
            yield return null;

        // Fraction of the pattern's own arrows that may still be in play before the sequence ends.
        // Example: Pattern1 at level 3 spawns 96 arrows; with 0.4 the wait ends once at most 38
        // remain.
        float Ratio = 0;
        // 원형.
        if (PatternIndex == 1)
            Ratio = 0.4f;
        // 16등분.
        else if (PatternIndex == 3)
            Ratio = 0.5f;
        else if (PatternIndex == 4)
            Ratio = 0.5f;
        else if (PatternIndex == 5)
            Ratio = 0.75f;
        // 회전열차.
        else if (PatternIndex == 7)
            Ratio = 0.5f;
        else if (PatternIndex == 8)
            Ratio = 0.5f;
        else if (PatternIndex == 12)
            Ratio = 0.75f;
        else if (PatternIndex == 14)
            Ratio = 0.75f;
        else if (PatternIndex == 16)
            Ratio = 0.25f;
        else
            Ratio = 0.25f;

        // A nonzero time marks a pattern that ends on a fixed wait instead of the arrow count: 9,
        // 10, 11, 13 and 2.
        float time_Remain = 0;
        // 시간 정해진 패턴들.
        if (PatternIndex == 9)
            time_Remain = 1f;
        else if (PatternIndex == 10)
            time_Remain = 0.5f;
        else if (PatternIndex == 11)
            time_Remain = 1.5f;
        else if (PatternIndex == 13)
            time_Remain = 1.5f;
        else if (PatternIndex == 2)
            time_Remain = 1.5f;
        
        // The cast truncates, so fractional thresholds round down.
        if (time_Remain == 0)
        {
            Number_Arrow_NextStage = (int)(Number_Arrow_NextStage * Ratio);
            while (Number_Arrow_NextStage < _Number_Arrow_Remain)
                yield return null;
        }
        else
        {
            while (time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);
        }
        // Clearing Coroutine is what lets Update_CheckCoroutine start the next free round.
        Number_Arrow_NextStage = 0;
        Coroutine = null;
    }
    
    /// <summary>
    /// Leaves debug mode and resets, so a re-enabled manager starts again from level 1 of normal
    /// play.
    /// </summary>
    private void OnDisable()
    {
        isDebuging = false;
        _Reset();
    }

    #region 1.원형
    /// <summary>
    /// Lv arrows are spaced 360/Lv degrees apart and aimed at the centre at speed 5. They step
    /// 11.25 degrees per shot in a random direction, so 32 shots make a full turn (32 × Lv arrows).
    /// The gap is 0.05 s at level 1; at level 5 it goes from 0.3 s down to 0.2 s by the last shot.
    /// </summary>
    private IEnumerator Pattern1(int Lv)
    {
        if(Lv > 5)
            Lv = 5;

        int index_Start = Random.Range(0, 32);
        var turn = -1;
        if(Random.Range(0, 2) == 1)
            turn = 1;

        float Interval = 0.05f + 0.25f * ((Lv - 1) / 4f);

        for (int j = 0; j < 32; j++)
        {
            if (j != 0)
            {
                var time_Remain = Interval - 0.1f * ((j - 1) / 30f) * (Lv - 1) / 4f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            for (int i = 1; i <= Lv; i++)
            {
                CreateArrow(Quaternion.Euler(0, 0, (i - 1) * (360f / Lv) + (index_Start + turn * j)* -11.25f) * Vector3.up * Distance, 5, Vector3.zero, 0);
            }
        }
        
        Coroutine = WaitArrowRemain(Lv, 1);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 2.십자 열리는.
    /// <summary>
    /// Waves of 4, 4, 8 and 16 arrows at the centre, each wave offset to fill the gaps of the one
    /// before. At level 1 there is no rotation and every arrow has speed 4.5. At level 5 the two
    /// speeds split to 3 and 6 and the 0.8 s gaps shrink to 0.6 and 0.4 s.
    /// </summary>
    private IEnumerator Pattern2(int Lv)
    {
        if (Lv > 5)
            Lv = 5;

        var zRota_Start = 0f;
        if (Lv != 1)
        {
            zRota_Start = Random.Range(0f, 360f);
        }

        var Velo1 = 4.5f - 1.5f * (Lv - 1) / 4f;
        var Velo2 = 4.5f + 1.5f * (Lv - 1) / 4f;

        // 십자.
        for (int i = 0; i < 4; i++)
        {
            CreateArrow(Quaternion.Euler(0, 0, zRota_Start + i * 90f)* Vector3.up * Distance, Velo1, Vector3.zero, 0);
        }

        var Interval = 0.8f;
        var time_Remain = Interval;

        while (time_Remain > 0)
            yield return delayTime(time_Remain, out time_Remain);

        // X.
        for (int i = 0; i < 4; i++)
        {
            CreateArrow(Quaternion.Euler(0, 0, 45f + zRota_Start + i * 90f) * Vector3.up * Distance, Velo2, Vector3.zero, 0);
        }

        Interval -= 0.2f * (Lv - 1) / 4f;
        time_Remain = Interval;

        while (time_Remain > 0)
            yield return delayTime(time_Remain, out time_Remain);

        // 십자.
        for (int i = 0; i < 8; i++)
        {
            CreateArrow(Quaternion.Euler(0, 0, 22.5f + zRota_Start + i * 45f) * Vector3.up * Distance, Velo1, Vector3.zero, 0);
        }

        Interval -= 0.2f * (Lv - 1) / 4f;
        time_Remain = Interval;

        while (time_Remain > 0)
            yield return delayTime(time_Remain, out time_Remain);

        // X.
        for (int i = 0; i < 16; i++)
        {
            CreateArrow(Quaternion.Euler(0, 0, 11.25f + zRota_Start + i * 22.5f) * Vector3.up * Distance, Velo2, Vector3.zero, 0);
        }


        Coroutine = WaitArrowRemain(Lv, 2);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 3.16등분.
    /// <summary>
    /// Seven volleys of 8 arrows from evenly spaced edge points. Each volley aims at a point on one
    /// line through the centre, from one side to the other, reaching 20% of Distance at level 1 and
    /// 40% at level 5.
    /// </summary>
    private IEnumerator Pattern3(int Lv)
    {
        var zRota_Target = Random.Range(0, 360f);
        var moveTime = 2.5f - 1f * (Lv - 1) / 4f;

        var ArrowNumber = 8;
        var dAngle = 360f / ArrowNumber;
        var zRota_Start = zRota_Target + dAngle / 2f;

        for (int j = -3; j <= 3; j++)
        {
            if (j != -3)
            {
                var time_Remain = 0.6f - 0.4f * (Lv - 1) / 4f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            Vector3 Target = Quaternion.Euler(0, 0, zRota_Target) * Vector3.up * Distance * (j / 3f) * (0.2f + 0.2f * (Lv - 1) / 4f);

            for (int i = 0; i < ArrowNumber; i++)
            {
                var Posi = Quaternion.Euler(0, 0, zRota_Start + i * dAngle) * Vector3.up * Distance;
                // Speed is scaled by distance so every arrow in a volley gets the same travel
                // time: 2.5 s at level 1, 1.5 s at level 5.
                var Speed = (Posi - Target).magnitude / moveTime;

                CreateArrow(Posi, Speed, Target, 0);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 3);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 4.다초점거미.
    /// <summary>
    /// Three fans, each fired from a random edge point toward where the player is at that moment.
    /// The centre arrow is fastest, and each pair further out is slower and wider. A fan holds 5,
    /// 7, 9, 17 or 24 arrows for levels 1–5. The gaps are 2 s at level 1 and 1.5 s at level 5.
    /// </summary>
    private IEnumerator Pattern4(int Lv)
    {
        for (int j = 0; j < 3; j++)
        {
            if (j != 0)
            {
                var time_Remain = 2f - 0.5f * (Lv - 1) / 4f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            Vector3 Target = data.Player.transform.position;
            Vector3 Posi = Quaternion.Euler(0, 0, Random.Range(0f, 360f)) * Vector3.up * Distance;

            // Level 1 subtracts 2 from every speed and level 5 subtracts nothing. The angle step
            // is 18, 15 and about 12.9 degrees for levels 1–3, then fixed at 15.
            float dVelo = 0.5f * (5 - Lv);
            float dAngle = 90f / (Lv + 4);
            if (Lv >= 4)
                dAngle = 15f;

            CreateArrow(Posi, 6f - dVelo, Target, 0);

            CreateArrow(Posi, 5f - dVelo, Target, +dAngle);
            CreateArrow(Posi, 5f - dVelo, Target, -dAngle);

            CreateArrow(Posi, 4f - dVelo, Target, +dAngle * 2);
            CreateArrow(Posi, 4f - dVelo, Target, -dAngle * 2);

            if (Lv >= 2)
            {
                CreateArrow(Posi, 3f - dVelo, Target, +dAngle * 3);
                CreateArrow(Posi, 3f - dVelo, Target, -dAngle * 3);
            }
            if (Lv >= 3)
            {
                CreateArrow(Posi, 2f - dVelo, Target, +dAngle * 4);
                CreateArrow(Posi, 2f - dVelo, Target, -dAngle * 4);
            }
            if (Lv >= 4)
            {
                CreateArrow(Posi, 4.5f - dVelo, Target, +dAngle * 0.5f);
                CreateArrow(Posi, 4.5f - dVelo, Target, -dAngle * 0.5f);

                CreateArrow(Posi, 3.5f - dVelo, Target, +dAngle * 1.5f);
                CreateArrow(Posi, 3.5f - dVelo, Target, -dAngle * 1.5f);

                CreateArrow(Posi, 2.5f - dVelo, Target, +dAngle * 2.5f);
                CreateArrow(Posi, 2.5f - dVelo, Target, -dAngle * 2.5f);

                CreateArrow(Posi, 1.5f - dVelo, Target, +dAngle * 3.5f);
                CreateArrow(Posi, 1.5f - dVelo, Target, -dAngle * 3.5f);
                
            }
            if (Lv >= 5)
            {
                CreateArrow(Posi, 4f - dVelo, Target, 0);

                CreateArrow(Posi, 3f - dVelo, Target, +dAngle);
                CreateArrow(Posi, 3f - dVelo, Target, -dAngle);

                CreateArrow(Posi, 2f - dVelo, Target, +dAngle * 2);
                CreateArrow(Posi, 2f - dVelo, Target, -dAngle * 2);

                CreateArrow(Posi, 1f - dVelo, Target, +dAngle * 3);
                CreateArrow(Posi, 1f - dVelo, Target, -dAngle * 3);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 4);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 5.해바라기.
    /// <summary>
    /// Four fans from random edge points toward the player, swept one arrow every 0.05 s from
    /// +Angle_Ori to -Angle_Ori in a random direction. The half-width is 30 degrees at level 1 and
    /// 60 at level 5.
    /// </summary>
    private IEnumerator Pattern5(int Lv)
    {
        for (int j = 0; j < 4; j++)
        {
            if (j != 0)
            {
                var time_Remain = 0.5f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            var Posi = Quaternion.Euler(0, 0, Random.Range(0f, 360f)) * Vector3.up * Distance;
            Vector3 Target = data.Player.transform.position;

            // Level 1 always fires 4 per fan; level 5 fires 8, 9, 10, 11. The minimum of 4 keeps
            // Number - 1 above zero in the division below.
            int Number = 4 + (int)((4 + j) * (Lv - 1) / 4f);

            var Angle_Ori = 30f + 30f * (Lv - 1) / 4f;
            var dAngle = Angle_Ori * 2 / (Number - 1);
            var turn = -1;
            if(Random.Range(0,2) == 1)
                turn = 1;

            for (int i = 0; i < Number; i++)
            {
                if (i != 0)
                {
                    var time_Remain = 0.05f;
                    while(time_Remain > 0)
                        yield return delayTime(time_Remain, out time_Remain);
                }

                // Level 1 is 3.5 for all fans. At level 5 the speed goes from 1.5 for the first
                // fan up to 3.5 for the last.
                CreateArrow(Posi, 3.5f - 0.5f * (Lv - 1) + 2f * (j / 3f) * (Lv - 1) / 4f, Target, turn * (Angle_Ori - dAngle * i));
            }
        }

        Coroutine = WaitArrowRemain(Lv, 5);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 6.16등분 마름모.
    /// <summary>
    /// Four volleys of consecutive 11.25-degree slots from a random start, all aimed at the player.
    /// A volley has 17 slots (180 degrees) at level 1 and 25 (270 degrees) at level 5.
    /// </summary>
    private IEnumerator Pattern6(int Lv)
    {

        var moveTime = 1.5f;
        var Interval = moveTime * (1.5f - 0.2f * (Lv - 1) / 4f);

        for (int j = 0; j < 4; j++)
        {
            if (j != 0)
            {
                var time_Remain = Interval;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);

                // At level 5 the travel time drops from 1.5 s by about 0.133 s per volley. The gap
                // is recomputed from it, e.g. 2.25 s at level 1 and 1.95 s before the first shrink
                // at level 5.
                moveTime -= 0.13333334f * (Lv - 1) / 4f;
                Interval = moveTime * (1.5f - 0.2f * (Lv - 1) / 4f);
            }

            var index_Start = Random.Range(0, 32);

            for (int i = 0; i < 17 + 2 * (Lv-1); i++)
            {
                Vector3 Target = data.Player.transform.position;
                var Posi = Quaternion.Euler(0, 0, (i + index_Start) * 11.25f) * Vector3.up * Distance;

                var Speed = (Posi - Target).magnitude / moveTime;
                CreateArrow(Posi, Speed, Target, 0);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 6);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 7.회전열차.
    /// <summary>
    /// Two trains, or three from level 3, of arrows fired one at a time around the edge toward the
    /// player's position at the train's start. Every train covers one and a half turns: 24 × 22.5,
    /// 33 × 360/22 or 42 × 360/28 degrees.
    /// </summary>
    private IEnumerator Pattern7(int Lv)
    {
        int Count = 2;
        if (Lv >= 3)
            Count = 3;

        for (int j = 0; j < Count; j++)
        {
            if(j != 0)
            {
                var time_Remain = 1.5f - 0.3f * (j - 1);
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            var index_Start = Random.Range(0, 16);
            Vector3 Target = data.Player.transform.position;

            var turn = -1f;
            if (Random.Range(0, 2) == 1)
                turn = 1f;

            var moveTime = 1.5f - j * 0.25f;
            // The first train always fires every 0.1 s. Later trains fire faster with level, down
            // to 0.03 s for the third train at level 5. Their travel time shrinks 1.5, 1.25, 1.0
            // s.
            var Interval = 0.1f - 0.07f * (j / 2f) * Lv / 5f;
            var dAngle = 360f / (16 + j * 6f);

            for (int i = 0; i < 24 + j * 9; i++)
            {
                if (i != 0)
                {
                    var time_Remain = Interval;
                    while(time_Remain > 0)
                        yield return delayTime(time_Remain, out time_Remain);
                }

                var Posi = Quaternion.Euler(0, 0, turn * (i + index_Start) * dAngle) * Vector3.up * Distance;
                var Speed = (Posi - Target).magnitude / moveTime;

                CreateArrow(Posi, Speed, Target, 0);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 7);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 8.십자 하나+매번 추적.
    /// <summary>
    /// Each round adds a new edge source with the player's current position as its fixed target.
    /// Then it fires five times, 0.3 s apart, from every source added so far. Total arrows are 5 ×
    /// (Lv + 1)(Lv + 2) / 2, e.g. 15 at level 1 and 105 at level 5.
    /// </summary>
    private IEnumerator Pattern8(int Lv)
    {
        List<Vector3> ListPosi = new List<Vector3>();
        List<Vector3> ListTarget = new List<Vector3>();

        for (int j = 0; j < 1 + Lv; j++)
        {
            ListTarget.Add(data.Player.transform.position);
            ListPosi.Add(Quaternion.Euler(0, 0, Random.Range(0f, 360f)) * Vector3.up * Distance);

            // Taken before the shots, so only the sources that exist now fire in this round.
            var indexRange = ListPosi.Count;

            for (int i = 0; i < 5; i++)
            {
                float time_Remain = 0.3f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);

                for (int k = 0; k < indexRange; k++)
                {
                    CreateArrow(ListPosi[k], 4f, ListTarget[k], 0);
                }
            }
        }

        Coroutine = WaitArrowRemain(Lv, 8);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 9.톱날 소용돌이.
    /// <summary>
    /// Lv + 1 fans of 9 arrows, 18 degrees apart (±72 degrees), aimed at the centre at speed 3.
    /// Each fan's origin jumps 90–270 degrees from the last. The gap is 0.75 s at level 1 and about
    /// 0.33 s at level 5.
    /// </summary>
    private IEnumerator Pattern9(int Lv)
    {
        float Interval = (1.5f + 0.5f * (Lv - 1) / 4f) / (Lv + 1);
        float zRota = Random.Range(0, 360f);

        for (int j = 0; j < Lv + 1; j++)
        {
            if (j != 0)
            {
                var time_Remain = Interval;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            zRota += Random.Range(90, 270f);
            if (zRota >= 360)
                zRota -= 360;

            var Posi = Quaternion.Euler(0, 0, zRota) * Vector3.up * Distance;

            for (int i = -4; i <= 4; i++)
            {
                CreateArrow(Posi, 3f, Vector3.zero, 18f * i);
            }
        } 
        
        Coroutine = WaitArrowRemain(Lv, 9);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 10.V자모양 폭포.
    /// <summary>
    /// Four arcs fired all at once at the centre at speed 3.5. Each arc has 9 + 2 × (Lv + j)
    /// adjacent slots: 11 arrows at level 1 for the first arc, 25 at level 5 for the last. The gaps
    /// stay 2 s at level 1 and shrink to 1.5 and 1 s at level 5.
    /// </summary>
    private IEnumerator Pattern10(int Lv)
    {
        var Interval = 2f;

        for (int j = 0; j < 4; j++)
        {
            if (j != 0)
            {
                var time_Remain = Interval - 1f * ((j - 1) / 2f) * (Lv - 1) / 4f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            var index_Start = Random.Range(0, 32);

            for (int i = 0; i < 9 + 2 * (Lv + j); i++)
            {
                CreateArrow(Quaternion.Euler(0, 0, (index_Start + i) * -11.25f) * Vector3.up * Distance, 3.5f, Vector3.zero, 0);
            }
        }


        Coroutine = WaitArrowRemain(Lv, 10);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 11.소용돌이
    /// <summary>
    /// Fires 30 + 3 × Lv arrows in the same frame, 12 degrees apart. The first 30 make a full turn
    /// and the rest overlap them. Speed falls from 6 on the first arrow to 1.5 on the last, so the
    /// ring opens into a spiral.
    /// </summary>
    private IEnumerator Pattern11(int Lv)
    {
        var turn = -1f;
        if (Random.Range(0, 2) == 1)
            turn = 1f;

        int ArrowNumber = 30 + Lv * 3;
        var zRota_Start = Random.Range(0f, 360f);

        for (int i = 0; i < ArrowNumber; i++)
        {
            CreateArrow(Quaternion.Euler(0, 0, zRota_Start + turn * i * 12) * Vector3.up * Distance,
                6 / (1 + 3 * ((float)i / (ArrowNumber - 1))), Vector3.zero, 0);
        }
        yield return null;

        Coroutine = WaitArrowRemain(Lv, 11);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 12.화살 x.
    /// <summary>
    /// Lv + 1 evenly spaced copies sweep the same step together, firing one arrow each every 0.05
    /// s. There are 10 steps at level 1 and 6 at level 5. Speed rises from 1.5 on the first step to
    /// 6 on the last, so later arrows catch up with earlier ones.
    /// </summary>
    private IEnumerator Pattern12(int Lv)
    {
        var turn = -1f;
        if (Random.Range(0, 2) == 1)
            turn = 1f;


        int ArrowNumber = 11 - Lv;
        int Divid = Lv + 1;
        var index_Start = Random.Range(0, ArrowNumber);

        for (int i = 0; i < ArrowNumber; i++)
        {
            if (i != 0)
            {
                var time_Remain = 0.05f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            // Example at level 1: the step is 360 / (11 × 2), about 16.4 degrees, with the two
            // copies 180 degrees apart.
            var Rota = (index_Start + turn * i) * (360f / ((ArrowNumber + 1) * Divid));
            var Velo = 6 / (4 - 3 * ((float)i / (ArrowNumber - 1)));

            for (int j = 0; j < Divid; j++)
            {
                CreateArrow(Quaternion.Euler(0, 0, j * 360f / Divid + Rota) * Vector3.up * Distance, Velo, Vector3.zero, 0);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 12);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 13.5x5.
    /// <summary>
    /// Readies 6 + 2 × Lv edge points, 18 degrees apart, each with a fan of 5 arrows at speed 3.
    /// The fan spacing is 30 degrees at level 1 and 20 at level 5. Preparation is spread over
    /// frames, then every arrow is released at once.
    /// </summary>
    private IEnumerator Pattern13(int Lv)
    {
        var Number_Arrow = (6 + Lv * 2) * 5;

        // 총 생성숫자 / 관리 갯수 = 30 + 1.
        var Number_Counting = Number_Arrow / 30 + 2;

        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Arrow];
        var index_Ready = 0;
        var timer = 0f;

        var count_Start = Random.Range(0, 20);

        // The inclusive bound gives 6 + 2 × Lv points, which times 5 matches the array size.
        for (int i = 0; i <= 5 + Lv * 2; i++)
        {
            Vector3 Posi = Quaternion.Euler(0, 0, (count_Start + i) * 18f) * Vector3.up * Distance;

            for (int j = -2; j <= 2; j++)
            {
                Arrows[index_Ready] = CreateArrow_Ready(Posi, 3f, Vector3.zero, (30f - 10f * (Lv - 1)/ 4f) * j);

                index_Ready++;
                if (index_Ready % Number_Counting == 0)
                {
                    yield return null;
                    timer += Time.deltaTime;
                }
            }
        }



        // The frames spent preparing count toward the wait, so the release comes about 0.5 s after
        // preparation began if preparation was quicker than that.
        if ((1 - timer) > 0)
        {
            float time_Remain = 0.5f - timer;
            while(time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);
        }

        for (int i = 0; i < Number_Arrow; i++)
        {
            Arrows[i]._IsStart();
        }


        Coroutine = WaitArrowRemain(Lv, 13);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 14.트리플 연속 원형.
    /// <summary>
    /// The source walks round the edge 11.25 degrees at a time and reverses after a random 1–9
    /// steps. At each step it readies three arrows fanned ±dAngle, then releases them three at a
    /// time. Level 1 readies 22 steps (66 arrows) and level 5 readies 48 (144).
    /// </summary>
    private IEnumerator Pattern14(int Lv)
    {
        var index_Max = 32;

        float Number_Circle = 0.5f + 0.2f * Lv;
        var Number_Total = (int)(index_Max * Number_Circle) * 3;
        var Number_Counting = Number_Total / 30 + 2; // 총 생성숫자 / 관리 갯수 = 30 + 1.

        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Total];
        var index_Ready = 0;
        var timer = 0f;

        var turn = 1 - Random.Range(0, 2) * 2;
        var index_turn = Random.Range(1, 10);

        var zRota = Random.Range(0, 360f);
        var dzRota = 360f / index_Max;

        float Speed = 0;
        float dAngle = 0;

        var index_Range = Number_Total / 3;
        for(int j = 0; j < index_Range; j++)
        {
            if (index_turn == 0)
            {
                turn *= -1;
                index_turn = Random.Range(1, 10);
            }
            index_turn--;

            zRota += turn * dzRota;
            Vector3 Posi = Quaternion.Euler(0, 0, zRota) * Vector3.up * Distance;

            // At level 5, across the run, speed rises from 4 to 8 and the fan closes from 45 to 20
            // degrees. Level 1 stays at speed 4 and 45 degrees.
            Speed = 4 + 4 * ((Lv - 1) / 4f) * ((float)j / index_Range);
            dAngle = 45 - 25f * ((float)j / index_Range) * (Lv - 1) / 4f;


            for (int i = -1; i <= 1; i++)
            {
                Arrows[index_Ready] = CreateArrow_Ready(Posi, Speed, Vector3.zero, dAngle * i);

                index_Ready++;
                if (index_Ready % Number_Counting == 0)
                {
                    yield return null;
                    timer += Time.deltaTime;
                }
            }
        }

        // 대기한 조각들 생성하느라 모자라면.
        if ((0.5f - timer) > 0)
        {
            float time_Remain = 0.5f - timer;
            while(time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);
        }

        float Interval = 0.2f;

        for (int i = 0; i < Number_Total; i++)
        {
            // Waits once before each triple. At level 1 the gap stays 0.2 s; at level 5 it shrinks
            // to about 0.05 s by the last triple.
            if (i % 3 == 0)
            {
                Interval -= 0.15f * (1f / index_Range) * (Lv - 1) / 4f;
                var time_Remain = Interval;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            Arrows[i]._IsStart();
        }

        Coroutine = WaitArrowRemain(Lv, 14);
        StartCoroutine(Coroutine);
    }
    #endregion
    
    #region 15.3x3x5.
    /// <summary>
    /// Three sources 120 degrees apart. Each readies 9 groups of 5 arrows 30 degrees apart, the
    /// groups skewed by a per-source step, for 3 × 9 × 5 = 135 arrows. They are released in
    /// creation order.
    /// </summary>
    private IEnumerator Pattern15(int Lv)
    {
        var Number_Total = 135;

        // 총 생성숫자 / 관리 갯수 = 30 + 1.
        var Number_Counting = Number_Total / 30 + 2;

        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Total];
        var index_Ready = 0;
        var timer = 0f;

        var zRota = Random.Range(0f, 360f);

        for(int j = 0; j < 3; j++)
        {
            Vector3 Posi = Quaternion.Euler(0, 0, zRota - j * 120f) * Vector3.up * Distance;

            for (int i = -4; i <= 4; i++)
            {
                // Speed rises across the nine groups, from 2 to about 4.67 at level 1 and from 2
                // to 10 at level 5.
                var Speed = 2 + 8 * ((i + 4) / 8f) * (1f + 2 * (Lv - 1) / 4f) / 3;
                var dAngle = (4 + j * 4.5f) * i;

                for (int k = -2; k <= 2; k++)
                {
                    Arrows[index_Ready] = CreateArrow_Ready(Posi, Speed, Vector3.zero, 30 * k + dAngle);

                    index_Ready++;
                    if (index_Ready % Number_Counting == 0)
                    {
                        yield return null;
                        timer += Time.deltaTime;
                    }
                }
            }
        }

        if ((0.5f - timer) > 0)
        {
            float time_Remain = 0.5f - timer;
            while(time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);
        }
        
        var Interval = 3f - 1.5f * (Lv - 1) / 4f;

        for (int i = 0; i < Number_Total; i++)
        {
            float time_Remain = 0;
            // A whole source, 45 arrows, is followed by a long pause of 3 s at level 1 or 1.5 s at
            // level 5. A shorter 0.03 s wait comes before each group of 5; index 0 gets only that
            // short wait.
            if (i != 0 && i % 45 == 0)
            {
                time_Remain = Interval;
            }
            else if(i % 5 == 0)
            {
                time_Remain = 0.03f;
            }

            while(time_Remain > 0)
                yield return delayTime(time_Remain, out time_Remain);

            Arrows[i]._IsStart();
        }

        Coroutine = WaitArrowRemain(Lv, 15);
        StartCoroutine(Coroutine);
    }
    #endregion

    #region 16.화살지옥.
    /// <summary>
    /// Four rings of 24 arrows, one every 15 degrees round the edge. All arrows of a ring converge
    /// on one random point 0–1 units from the centre for the first ring and 3–4 for the last.
    /// Speeds are set so each arrow takes 2 s at level 1 or 1 s at level 5. The skew is 30 degrees
    /// at level 1 and 10 at level 5.
    /// </summary>
    private IEnumerator Pattern16(int Lv)
    {
        for(int j = 0; j < 4; j++)
        {
            if (j != 0)
            {
                var time_Remain = 3f - 1 * (Lv - 1) / 4f;
                while(time_Remain > 0)
                    yield return delayTime(time_Remain, out time_Remain);
            }

            Vector3 Target = Quaternion.Euler(0, 0, Random.Range(0, 360f)) * Vector3.up * Random.Range(j, j + 1f);
            var dAngle = 30 - 20 * (Lv - 1) / 4f;

            for (int i = 0; i < 24; i++)
            {
                var Posi = Quaternion.Euler(0, 0, i * 15) * Vector3.up * Distance;
                var Speed = (Posi - Target).magnitude / (2f - 1 * (Lv - 1) / 4f);

                CreateArrow(Posi, Speed, Target, dAngle);
            }
        }

        Coroutine = WaitArrowRemain(Lv, 16);
        StartCoroutine(Coroutine);
    }
    #endregion
    
    #endregion
    /// <summary>
    /// Counts the arrow and launches it from the pool. The search checks the other slots in ring
    /// order, starting just after index_Last and wrapping past the end. The first slot with isOut
    /// set is reused. If none is found, a new prefab instance is appended to the pool.
    /// </summary>
    private void CreateArrow(Vector3 Posi, float Velocity, Vector3 Target, float dAngle)
    {
        Number_Arrow_NextStage++;
        _Number_Arrow_Remain++;

        for (int i = 1; i < Pool_Range; i++)
        {
            int Index = index_Last + i;
            if (Index >= Pool_Range)
                Index -= Pool_Range;

            if (Pool_Arrow[Index].isOut == true)
            {
                index_Last = Index;

                _Game_Arrow_1_Data Arrow = Pool_Arrow[Index];
                Arrow.TRF.position = Posi;
                Arrow.TRF.rotation = Quaternion.identity;
                Arrow.InitSetting(Velocity, Target, dAngle);
                Arrow._IsStart();

                return;
            }
        }

        _Game_Arrow_1_Data NewArrow = Instantiate(Prefab_Arrow, Posi, Quaternion.identity).GetComponent<_Game_Arrow_1_Data>();
        Pool_Arrow.Add(NewArrow);
        Pool_Range++;

        NewArrow.InitSetting(Velocity, Target, dAngle);
        NewArrow._IsStart();
    }
    /// <summary>
    /// Like CreateArrow, but the arrow is only set up and left waiting for the caller's _IsStart.
    /// It still counts toward both counters at once.
    /// </summary>
    private _Game_Arrow_1_Data CreateArrow_Ready(Vector3 Posi, float Velocity, Vector3 Target, float dAngle)
    {
        Number_Arrow_NextStage++;
        _Number_Arrow_Remain++;

        for (int i = 1; i < Pool_Range; i++)
        {
            int Index = index_Last + i;
            if (Index >= Pool_Range)
                Index -= Pool_Range;

            if (Pool_Arrow[Index].isOut == true)
            {
                index_Last = Index;

                _Game_Arrow_1_Data Arrow = Pool_Arrow[Index];
                Arrow.TRF.position = Posi;
                Arrow.TRF.rotation = Quaternion.identity;
                Arrow.InitSetting(Velocity, Target, dAngle);

                // Clearing isOut after _IsOut reserves the slot, so CreateArrow's search cannot
                // reuse it before the pattern releases it.
                Arrow._IsOut();
                Arrow.isOut = false;

                return Arrow;
            }
        }

        _Game_Arrow_1_Data NewArrow = Instantiate(Prefab_Arrow, Posi, Quaternion.identity).GetComponent<_Game_Arrow_1_Data>();
        Pool_Arrow.Add(NewArrow);
        Pool_Range++;

        NewArrow.InitSetting(Velocity, Target, dAngle);

        NewArrow._IsOut();
        NewArrow.isOut = false;

        return NewArrow;
    }

    #region 무작위 생성.
    /// <summary>
    /// Spreads Number points evenly round the origin at 1.2 times the field radius. Each point is
    /// jittered by up to a quarter of the step, ±2.8 degrees for 32 points.
    /// </summary>
    private void SpawnArrow_SetPosi(int Number)
    {
        listPosi.Clear();

        var dAngle = 360f / Number;
        Vector3 Target = Vector3.zero;
        float Distance = _Game_Data._Instance.Player.Field_Radi * 1.2f;

        for (int i = 0; i < Number; i++)
        {
            Vector3 Posi = Target + Quaternion.Euler(0, 0, (i * dAngle) + Random.Range(-dAngle, dAngle) / 4f) * Vector3.up * Distance;
            listPosi.Add(Posi);
        }
    }
    /// <summary>
    /// Takes a random remaining point and removes it from the list.
    /// </summary>
    private Vector3 SpawnArrow_GetRandomPosi()
    {
        int index = Random.Range(0, listPosi.Count);
        var Posi = listPosi[index];
        listPosi.RemoveAt(index);
        return Posi;
    }
    #endregion

    #region 창고에 저장.
    /// <summary>
    /// Calls _IsOut on every non-null arrow and sets its local position to zero. With isContinue,
    /// arrows whose objects are already inactive are skipped.
    /// </summary>
    public void _RemoveAllArrow(bool isContinue)
    {
        if (Distance == 0)
            return;

        int Range = Pool_Arrow.Count;
        for (int i = 0; i < Range; i++)
        {
            if (Pool_Arrow[i] == null)
                continue;

            if (isContinue == true &&
                Pool_Arrow[i].gameObject.activeSelf == false)
                continue;

            Pool_Arrow[i]._IsOut();
            Pool_Arrow[i].transform.localPosition = Vector3.zero;
        }
    }
    #endregion

    #region Debug용.
    public void _Debug_Button_Interval_Up()
    {
    }

    public void _Debug_Button_Interval_Down()
    {
    }
    #endregion

    #region 시간 리스트.
    /// <summary>
    /// The argument is a difficulty tier, not a pattern level. Each case adds new, not-yet-running
    /// pattern iterators with fixed levels. Pattern_Numbering only asks for tiers 3 to 10.
    /// </summary>
    private void Add_PatternList(int Lv)
    {
        switch (Lv)
        {
            case 1: // 연습1.
                list_Pattern.Add(Pattern4(1));
                break;

            case 2: // 연습2.
                list_Pattern.Add(Pattern4(2));
                list_Pattern.Add(Pattern8(1));
                list_Pattern.Add(Pattern8(2));
                break;

            case 3: // 1바퀴.
                list_Pattern.Add(Pattern1(1));
                list_Pattern.Add(Pattern3(1));
                list_Pattern.Add(Pattern5(1));
                list_Pattern.Add(Pattern5(2));
                list_Pattern.Add(Pattern6(1));
                list_Pattern.Add(Pattern6(2));
                list_Pattern.Add(Pattern8(3));
                list_Pattern.Add(Pattern8(4));
                list_Pattern.Add(Pattern9(1));
                list_Pattern.Add(Pattern10(1));
                list_Pattern.Add(Pattern10(2));
                list_Pattern.Add(Pattern11(1));
                list_Pattern.Add(Pattern16(1));
                break;

            case 4:
                list_Pattern.Add(Pattern3(2));
                list_Pattern.Add(Pattern4(3));
                list_Pattern.Add(Pattern5(3));
                list_Pattern.Add(Pattern6(3));
                list_Pattern.Add(Pattern7(1));
                list_Pattern.Add(Pattern9(2));
                list_Pattern.Add(Pattern10(3));
                list_Pattern.Add(Pattern11(2));
                list_Pattern.Add(Pattern11(3));
                list_Pattern.Add(Pattern13(1));
                list_Pattern.Add(Pattern14(1));
                list_Pattern.Add(Pattern15(1));
                list_Pattern.Add(Pattern16(2));
                break;

            case 5:
                list_Pattern.Add(Pattern1(2));
                list_Pattern.Add(Pattern1(3));
                list_Pattern.Add(Pattern1(4));
                list_Pattern.Add(Pattern3(3));
                list_Pattern.Add(Pattern4(4));
                list_Pattern.Add(Pattern5(4));
                list_Pattern.Add(Pattern6(4));
                list_Pattern.Add(Pattern7(2));
                list_Pattern.Add(Pattern9(3));
                list_Pattern.Add(Pattern11(4));
                list_Pattern.Add(Pattern11(5));
                list_Pattern.Add(Pattern12(1));
                list_Pattern.Add(Pattern13(2));
                list_Pattern.Add(Pattern14(2));
                list_Pattern.Add(Pattern15(2));
                list_Pattern.Add(Pattern16(3));
                break;

            case 6:
                list_Pattern.Add(Pattern1(5));
                list_Pattern.Add(Pattern3(4));
                list_Pattern.Add(Pattern3(5));
                list_Pattern.Add(Pattern7(3));
                list_Pattern.Add(Pattern7(4));
                list_Pattern.Add(Pattern9(4));
                list_Pattern.Add(Pattern10(4));
                list_Pattern.Add(Pattern12(2));
                list_Pattern.Add(Pattern12(3));
                list_Pattern.Add(Pattern13(3));
                list_Pattern.Add(Pattern14(3));
                list_Pattern.Add(Pattern15(3));
                list_Pattern.Add(Pattern16(4));
                break;

            case 7:
                list_Pattern.Add(Pattern4(5));
                list_Pattern.Add(Pattern5(5));
                list_Pattern.Add(Pattern7(5));
                list_Pattern.Add(Pattern8(5));
                list_Pattern.Add(Pattern9(5));
                list_Pattern.Add(Pattern12(4));
                list_Pattern.Add(Pattern13(4));
                list_Pattern.Add(Pattern14(4));
                break;

            case 8:
                list_Pattern.Add(Pattern2(1));
                list_Pattern.Add(Pattern2(2));
                list_Pattern.Add(Pattern6(5));
                list_Pattern.Add(Pattern10(5));
                list_Pattern.Add(Pattern12(5));
                list_Pattern.Add(Pattern13(5));
                list_Pattern.Add(Pattern15(4));
                list_Pattern.Add(Pattern16(5));
                break;

            case 9:
                list_Pattern.Add(Pattern14(5));
                break;

            case 10:
                list_Pattern.Add(Pattern2(3));
                list_Pattern.Add(Pattern2(4));
                list_Pattern.Add(Pattern2(5));
                list_Pattern.Add(Pattern15(5));
                break;
        } // End 단계별 진행.
    }

    #region 시간차.
    /// <summary>
    /// 시간 간격이 좁은 웨이트 포 세컨드..
    /// 비유니티 프레임타임에 지정된 시간보다 짧은 휴식을 사용하자는 목적.
    /// </summary>
    private IEnumerator Delay(float time)
    {
        // Pays the time out in the largest cached steps first: 1, 0.5, 0.1, 0.05, then 0.01 s. Any
        // remainder under 0.01 s is dropped.
        while (time >= 1)
        {
            yield return Delay_1;
            time--;
        }
        while (time >= 0.5f)
        {
            yield return Delay_05;
            time -= 0.5f;
        }
        while (time >= 0.1f)
        {
            yield return Delay_01;
            time -= 0.1f;
        }
        while (time >= 0.05f)
        {
            yield return Delay_005;
            time -= 0.05f;
        }
        while (time >= 0.01f)
        {
            yield return Delay_001;
            time -= 0.01f;
        }
    }
    /// <summary>
    /// Returns one cached wait, the largest that fits in time_input, and the time left after it.
    /// Callers loop until the time left reaches 0. Example: 0.75 gives 0.5, then 0.1 twice, then
    /// 0.05.
    /// </summary>
    private WaitForSeconds delayTime(float time_input, out float time_output)
    {
        if (time_input >= 1)
        {
            time_output = time_input - 1;
            return Delay_1;
        }
        if (time_input >= 0.5f)
        {
            time_output = time_input - 0.5f;
            return Delay_05;
        }
        if (time_input >= 0.1f)
        {
            time_output = time_input - 0.1f;
            return Delay_01;
        }
        if (time_input >= 0.05f)
        {
            time_output = time_input - 0.05f;
            return Delay_005;
        }
        if (time_input >= 0.01f)
        {
            time_output = time_input - 0.01f;
            return Delay_001;
        }

        // Under 0.01 s, null makes the caller wait one frame, and the zero ends its loop.
        time_output = 0;
        return null;
    }
    #endregion
    #endregion
}
