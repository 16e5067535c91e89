/*
 * A singleton that holds the state of one game run. Awake and InitSetting zero the timers, step,
 * state and item pickup counters; InitSetting also resets the arrow manager, item manager and
 * player data, and tints the timer digits by stage skin. On each frame Update shows the held
 * stars. Unless the player is dead, it also advances the game timer, triggers the high-score
 * expression once the timer passes Score_High, and every 5 seconds grants 100 bonus stars to _Data
 * and to a lifetime PlayerPrefs total. Enabling and disabling this component shows or hides
 * FieldAndPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Game_Data : _Singleton<_Game_Data>
{
    public enum _Enum_State_Continue
    {
        _1_Enable = 0,
        _2_Finished,
        _3_Bonus,
    }

    public GameObject FieldAndPlayer;

    private _Game_Manager_1_Menu Manager_Menu;

    public _Game_Player_1_Data Player;

    public _Timer Timer_inGame;

    public _Value Value_HoldStar;

    [HideInInspector]
    public float timer_Game;
    [HideInInspector]
    public float timer_Bonus;

    [HideInInspector]
    public int Step;
    [HideInInspector]
    public _Enum_GameState GameState;

    [HideInInspector]
    public int Number_BonusStar;

    [HideInInspector]
    public int Number_Get_Item_Shield;
    [HideInInspector]
    public int Number_Get_Item_Potion;
    [HideInInspector]
    public int Number_Get_Item_Ice;
    [HideInInspector]
    public int Number_Get_Item_Laser;

    public _Enum_State_Continue _State_Continue;

    /// <summary>
    /// A latch that makes the high-score expression fire once each time the timer crosses
    /// Score_High.
    /// </summary>
    private bool isNewHigh;

    protected override void Awake()
    {
        base.Awake();

        Manager_Menu = GetComponent<_Game_Manager_1_Menu>();

        timer_Game = 0;
        timer_Bonus = 0;
        Step = 1;
        GameState = _Enum_GameState.No;

        _State_Continue = _Enum_State_Continue._1_Enable;

        Number_Get_Item_Ice = 0;
        Number_Get_Item_Potion = 0;
        Number_Get_Item_Shield = 0;
        Number_Get_Item_Laser = 0;
    }

    private void Update()
    {
        // Runs before the death check, so the star display keeps updating after the player dies.
        Value_HoldStar._SetValue(_Data._Instance.Number_Star_Display);

        if (GameState == _Enum_GameState.PlayerDead)
        {
            return;
        }

        // Uses scaled deltaTime, so the game timer stops whenever timeScale is zero.
        timer_Game += Time.deltaTime;
        Timer_inGame._SetTimer(timer_Game);
        
        // 최고기록 갱신 감지
        if(timer_Game <= _Data._Instance.Score_High)
        {
            // Being at or below the high score, for example after a reset, re-arms the latch.
            isNewHigh = false;
        }
        else if(!isNewHigh)
        {
            isNewHigh = true;
            _Main_Manager_2_Background._Instance._Skin_Player._Set_Expression(CharacterSkinExpression._HighScore);
        }

        timer_Bonus += Time.deltaTime;
        if(timer_Bonus >= 5)
        {
            // Subtracting 5 instead of zeroing keeps the remainder, so a total of 5.02 s leaves
            // 0.02 toward the next award.
            timer_Bonus -= 5;
            Number_BonusStar += 100;
            _Data._Instance._AddStar(100);

            // 누적 보너스 획득량 기록
            int Number_GetStar_Bonus = PlayerPrefs.GetInt("Number_GetStar_Bonus", 0);
            // The debug overlay reads the same PlayerPrefs key to show lifetime bonus totals.
            PlayerPrefs.SetInt("Number_GetStar_Bonus", Number_GetStar_Bonus + 100);
        }
    }

    /// <summary>
    /// 게임 초기화
    /// </summary>
    public void InitSetting()
    {
        // Arrows, items and player data are cleared before the counters, returning the field to a
        // fresh run.
        _Game_Manager_2_Arrow._Instance._RemoveAllArrow(false);
        _Game_Manager_2_Arrow._Instance._Reset();
        _Game_Manager_3_Item._Instance._Reset();

        Player.DataInit();

        timer_Game = 0;
        timer_Bonus = 0;
        GameState = _Enum_GameState.No;

        _State_Continue = _Enum_State_Continue._1_Enable;

        Step = 1;

        Number_BonusStar = 0;

        Number_Get_Item_Ice = 0;
        Number_Get_Item_Potion = 0;
        Number_Get_Item_Shield = 0;
        Number_Get_Item_Laser = 0;

        #region 테마 색 설정
        // Stage skin indexes 0 to 4 each map to a fixed color; any other index leaves the digits
        // white.
        Color color = Color.white;
        switch (_Data._Instance.SkinIndex_Stage)
        {
            case 0: color = new Color(51f / 255f, 150f / 255f, 150f / 255f, 255f / 255f); break;
            case 1: color = new Color(74f / 255f, 116f / 255f, 149f / 255f, 255f / 255f); break;
            case 2: color = new Color(194f / 255f, 74f / 255f, 65f / 255f, 255f / 255f); break;
            case 3: color = new Color(141f / 255f, 191f / 255f, 229f / 255f, 255f / 255f); break;
            case 4: color = new Color(255f / 255f, 233f / 255f, 109f / 255f, 255f / 255f); break;
        }

        Timer_inGame.Image_min_1.color = color;
        Timer_inGame.Image_min_10.color = color;
        Timer_inGame.Image_mSec_1.color = color;
        Timer_inGame.Image_mSec_10.color = color;
        Timer_inGame.Image_sec_1.color = color;
        Timer_inGame.Image_sec_10.color = color;

        // The two dots are found by child name, so renaming Dot1 or Dot2 makes Find return null
        // and the following GetComponent call fail.
        Transform Child = Timer_inGame.transform.Find("Dot1");
        Child.GetComponent<Image>().color = color;
        Child = Timer_inGame.transform.Find("Dot2");
        Child.GetComponent<Image>().color = color;
        #endregion
    }

    

    private void OnEnable()
    {
        // FieldAndPlayer follows this component's enabled state.
        FieldAndPlayer.SetActive(true);
    }
    private void OnDisable()
    {
        // The null check covers teardown, when the referenced object may already be destroyed.
        if (FieldAndPlayer != null)
        {
            FieldAndPlayer.SetActive(false);
        }
    }
}
