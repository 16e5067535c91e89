/*
 * Prices and unlock checks for player and stage skins. Player skins are split by
 * _Skin_StartIndex_Challenge. Index 0 and indices from that start onward unlock through play
 * statistics read from PlayerPrefs and _Data. Indices between them cost stars, at a price that
 * climbs with how many such skins are already owned. A player skin counts as owned when
 * PlayerPrefs has a key equal to its Name; stage skins use the _Data HaveSkin_Stage flags, and the
 * check methods compare prices with _Data's current Number_Star.
 */
using UnityEngine;

public class _Manager_1_Skin : _Singleton<_Manager_1_Skin>
{
    _Data data;

    /// <summary>
    /// Indexed by the same skin index that the check methods and the challenge popup use; each
    /// entry's Name doubles as its PlayerPrefs ownership key.
    /// </summary>
    public SkinData_Player[] Skin_Player;
    /// <summary>
    /// Hidden from the Inspector and overwritten in Awake, so the split between star-priced and
    /// challenge skins is fixed in code.
    /// </summary>
    [HideInInspector]
    public int _Skin_StartIndex_Challenge;

    [System.Serializable]
    public class SkinData_Player
    {
        public string Name;

        public Sprite Prefab_Sprite_Idle;

        public Sprite Prefab_Sprite_HighScore;

        public Sprite Prefab_Sprite_Potion;
        public Sprite Prefab_Sprite_Dead;
    }

    public SkinData_Stage[] Skin_Stage;

    [System.Serializable]
    public class SkinData_Stage
    {
        public int Value_NeedTime_Second;

        public Sprite Prefab_Sprite_Stage;
    }


    public Sprite[] Prefabs_Sprite_Arrow_Idle;
    public Sprite[] Prefabs_Sprite_Arrow_Ice;

    protected override void Awake()
    {
        // With 11, indices 1 to 10 are star-priced skins and indices from 11 onward are challenge
        // skins.
        _Skin_StartIndex_Challenge = 11;

        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        data = _Data._Instance;
    }



    /// <summary>
    /// Returns the star price of a star-priced player skin, or 0 for index 0 or any index at or
    /// past the challenge start. The price depends on how many skins at indices 3 to start-1 are
    /// already owned, not on the index asked for: with two of them owned, priceLevel is 3 and the
    /// price is 400. Owning indices 1 and 2 never raises the price.
    /// </summary>
    public int GetSkinValue_Player(int index)
    {
        if (index <= 0 || index > _Skin_StartIndex_Challenge-1)
        {
            return 0;
        }
        int priceLevel = 1;
        int start = _Skin_StartIndex_Challenge;
        _Manager_1_Skin m = _Manager_1_Skin._Instance;
        for (int i = 3; i < start; i++)
        {
            if (!PlayerPrefs.HasKey(m.Skin_Player[i].Name))
                continue;
            priceLevel += 1;
        }

        // With start = 11 at most eight skins are counted (priceLevel up to 9), so the default 0
        // makes the last purchase free.
        switch (priceLevel)
        {
            default: return 0;
            case 1: return 100;
            case 2: return 200;
            case 3: return 400;
            case 4: return 800;
            case 5: return 1200;
            case 6: return 1800;
            case 7: return 2700;
            case 8: return 4050;
        }
    }

    /// <summary>
    /// Prices the next stage skin at 100 stars per stage skin already owned, for one to five owned;
    /// with none owned, or six or more, it returns 0. HaveSkin_Stage must have at least
    /// Skin_Stage.Length entries.
    /// </summary>
    public int GetSkinValue_Stage()
    {
        int owned = 0;
        int Length = Skin_Stage.Length;
        for (int i = 0; i < Length; i++)
        {
            if (!_Data._Instance.HaveSkin_Stage[i])
                continue;
            owned++;
        }

        switch(owned)
        {
            default: return 0;
            case 1: return 100;
            case 2: return 200;
            case 3: return 300;
            case 4: return 400;
            case 5: return 500;
        }
    }








    /// <summary>
    /// Tells whether a player skin not yet owned can be unlocked now; an owned skin returns false.
    /// Indices 1 to start-1 compare the star price with Number_Star, and index 0 needs 10 plays.
    /// Each index from start on has its own statistic and threshold, matching the progress the
    /// challenge popup shows. Indices past start+9 fall through the switch and return false.
    /// </summary>
    public bool _Check_Enable_Open_Skin(int index_touch)
    {
        if (PlayerPrefs.HasKey(Skin_Player[index_touch].Name))
        {
            return false;
        }

        bool canOpen = false;
        if (index_touch < _Skin_StartIndex_Challenge && index_touch != 0)
        {
            if (GetSkinValue_Player(index_touch) <= _Data._Instance.Number_Star)
            {
                canOpen = true;
            }
        }
        else
        {
            int start = _Skin_StartIndex_Challenge;
            if (index_touch == 0)
            {
                if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 10)
                {
                    canOpen = true;
                }
            }
            else
            {
                switch(index_touch - start)
                {
                    case 0:
                        if (PlayerPrefs.GetInt("Number_SharingTime", 0) >= 1)
                        {
                            canOpen = true;
                        }
                        break;
                    case 1:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 50)
                        {
                           canOpen = true;
                        }
                        break;
                    case 2:
                        // Score_High is compared in seconds here: 90 matches the 01:30 target
                        // shown in the challenge popup.
                        if (PlayerPrefs.GetFloat("Score_High",0) > 90)
                        {
                            canOpen = true;
                        }
                        break;
                    case 3:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 100)
                        {
                            canOpen = true;
                        }
                        break;
                    case 4:
                        if (PlayerPrefs.GetFloat("Score_High", 0) > 120)
                        {
                            canOpen = true;
                        }
                        break;
                    case 5:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 300)
                        {
                            canOpen = true;
                        }
                        break;
                    case 6:
                        if (PlayerPrefs.GetInt("Number_Star_Total", 0) >= 5000)
                        {
                            canOpen = true;
                        }
                        break;
                    case 7:
                        if (PlayerPrefs.GetFloat("Score_High", 0) > 180)
                        {
                            canOpen = true;
                        }
                        break;
                    case 8:
                        if (PlayerPrefs.GetInt("Number_Star_Total", 0) >= 7500)
                        {
                            canOpen = true;
                        }
                        break;
                    case 9:
                        // 71*60+4 is 4264 seconds, which the challenge popup shows as 1:11:04.
                        if (_Data._Instance._GetTotalTime_inSec() >= (71*60+4))
                        {
                            canOpen = true;
                        }
                        break;
                }
            }
        }
        
        return canOpen;
    }

    /// <summary>
    /// Returns false once every stage skin is owned, since nothing is left to buy; otherwise
    /// returns true when Number_Star covers the price from GetSkinValue_Stage.
    /// </summary>
    public bool _Check_Enable_Open_Stage()
    {
        bool is_nonOpenStage = false;
        int Length = Skin_Stage.Length;
        for (int i = 0; i < Length; i++)
        {
            if (!_Data._Instance.HaveSkin_Stage[i])
            {
                is_nonOpenStage = true;
                break;
            }
        }
        if (is_nonOpenStage == false)
        {
            return false;
        }    
            
        if (_Data._Instance.Number_Star >= GetSkinValue_Stage())
        {
            return true;
        }
        return false;
    }
}
