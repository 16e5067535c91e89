/*
 * Fills the challenge-skin popup with the unlock progress for one skin. The bar and text colours
 * follow the current stage skin. The bar width and the "current / target" text follow the
 * statistic that _Manager_1_Skin._Check_Enable_Open_Skin tests for that index. Index 0 and the
 * indices from _Skin_StartIndex_Challenge to start+9 each have a branch, which enables one
 * matching label in _2_Text_Language. The skin preview is then set to that skin and coloured
 * white.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_2_ChallengeSkin : _Popup
{
    [SerializeField] _Character_Skin_Canvas _Skin;

    [SerializeField] Text _2_Text_inProgressBar;
    [SerializeField] Image _2_Image_ProgressBar;



    /// <summary>
    /// One label per challenge: element 0 is for skin 0, and elements 1 to 10 are for indices start
    /// to start+9.
    /// </summary>
    [SerializeField] Image[] _2_Text_Language;


    public void _2_Setting(int index_Skin)
    {
        Color ProgressBar = Color.clear;
        Color TextColor = Color.clear;
        // Stages 1 and 3 share a colour pair; a stage index outside 0 to 5 leaves both colours
        // clear.
        switch (_Data._Instance.SkinIndex_Stage)
        {
            case 0:
                ProgressBar = new Color(189 / 255f, 253 / 255f, 234 / 255f);
                TextColor = new Color(0 / 255f, 161 / 255f, 150 / 255f);
                break;

            case 1:
                ProgressBar = new Color(189 / 255f, 225 / 255f, 253 / 255f);
                TextColor = new Color(89 / 255f, 123 / 255f, 162 / 255f);
                break;

            case 2:
                ProgressBar = new Color(251 / 255f, 168 / 255f, 167 / 255f);
                TextColor = new Color(141 / 255f, 70 / 255f, 70 / 255f);
                break;

            case 3:
                ProgressBar = new Color(189 / 255f, 225 / 255f, 253 / 255f);
                TextColor = new Color(89 / 255f, 123 / 255f, 162 / 255f);
                break;

            case 4:
                ProgressBar = new Color(238 / 255f, 163 / 255f, 76 / 255f);
                TextColor = new Color(128 / 255f, 87 / 255f, 48 / 255f);
                break;

            case 5:
                ProgressBar = new Color(239 / 255f, 212 / 255f, 255 / 255f);
                TextColor = new Color(106 / 255f, 73 / 255f, 173 / 255f);
                break;
        }
        _2_Image_ProgressBar.color = ProgressBar;
        _2_Text_inProgressBar.color = TextColor;

        string newText_Left = string.Empty;
        string newText_Right = string.Empty;
        // Fraction of the target reached, which sizes the bar through its x scale. It stays 0 for
        // an index with no branch, and the text for such an index is just " / ".
        float Scale_x = 0;

        int start = _Manager_1_Skin._Instance._Skin_StartIndex_Challenge;
        if (index_Skin == 0)
        {
            newText_Left = PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
            newText_Right = 10.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_PlayTime", 0)/10f;

            _2_Text_Language[0].enabled = true;
        }
        else if (index_Skin == start)
        {
            newText_Left = 0.ToString();
            newText_Right = 1.ToString();
            // The sharing challenge always shows 0 / 1 and an empty bar, whatever
            // Number_SharingTime holds.
            Scale_x = 0 / 1f;

            _2_Text_Language[1].enabled = true;
        }
        else if (index_Skin == start + 1)
        {
            newText_Left = PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
            newText_Right = 50.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_PlayTime", 0) / 50f;

            _2_Text_Language[2].enabled = true;
        }
        else if (index_Skin == start + 2)
        {
            // Time is in seconds and is shown as mm:ss with leading zeros: a score of 75.4 gives
            // Scale_x 0.84 and the text 01:15 / 01:30.
            float Time = _Data._Instance.Score_High;
            Scale_x = Time / 90f;

            newText_Left = string.Empty;
            if ((int)(Time / 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time / 60) + ":";
            if ((int)(Time % 60) < 10)
                newText_Left += 0.ToString();
            newText_Left +=  (int)(Time % 60);
            newText_Right = string.Format("{0:00}",1) +":"+ string.Format("{0:00}" ,30);

            _2_Text_Language[3].enabled = true;
        }
        else if (index_Skin == start + 3)
        {
            newText_Left = PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
            newText_Right = 100.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_PlayTime", 0) / 100f;

            _2_Text_Language[4].enabled = true;
        }
        else if (index_Skin == start + 4)
        {
            float Time = _Data._Instance.Score_High;
            Scale_x = Time / 120f;

            newText_Left = string.Empty;
            if ((int)(Time / 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time / 60) + ":";
            if ((int)(Time % 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time % 60);
            newText_Right = string.Format("{0:00}", 2) + ":" + string.Format("{0:00}", 0);

            _2_Text_Language[5].enabled = true;
        }
        else if (index_Skin == start + 5)
        {
            newText_Left = PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
            newText_Right = 300.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_PlayTime", 0) / 300f;

            _2_Text_Language[6].enabled = true;
        }
        else if (index_Skin == start + 6)
        {
            newText_Left = PlayerPrefs.GetInt("Number_Star_Total", 0).ToString();
            newText_Right = 5000.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_Star_Total", 0) / 5000f;

            _2_Text_Language[7].enabled = true;
        }
        else if (index_Skin == start + 7)
        {
            float Time = _Data._Instance.Score_High;
            Scale_x = Time / 180f;

            newText_Left = string.Empty;
            if ((int)(Time / 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time / 60) + ":";
            if ((int)(Time % 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time % 60);
            newText_Right = string.Format("{0:00}", 3) + ":" + string.Format("{0:00}", 0);

            _2_Text_Language[8].enabled = true;
        }
        else if (index_Skin == start + 8)
        {
            newText_Left = PlayerPrefs.GetInt("Number_Star_Total", 0).ToString();
            newText_Right = 7500.ToString();
            Scale_x = PlayerPrefs.GetInt("Number_Star_Total", 0) / 7500f;

            _2_Text_Language[9].enabled = true;
        }
        else if (index_Skin == start + 9)
        {
            // Formatted as h:mm:ss. For 3725 seconds, the hour gives "1:" and leaves 125; 125
            // gives "02:" and then "05". The text reads 1:02:05 / 1:11:04.
            float Time = _Data._Instance._GetTotalTime_inSec();
            Scale_x = Time / (71 * 60 + 4);

            newText_Left = string.Empty;
            newText_Left += (int)(Time / (60 * 60)) + ":";
            Time -= (int)(Time / (60 * 60)) * (60 * 60);
            if ((int)(Time / 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time / 60) + ":";
            if ((int)(Time % 60) < 10)
                newText_Left += 0.ToString();
            newText_Left += (int)(Time % 60);
            newText_Right = string.Format("{0:0}", 1) + ":" + string.Format("{0:00}", 11) + ":" + string.Format("{0:00}", 4);

            _2_Text_Language[10].enabled = true;
        }

        // Caps the bar at full width once the target is passed, for example 60 plays against a
        // target of 50.
        if (Scale_x>1)
        {
            Scale_x = 1;
        }
        _2_Image_ProgressBar.transform.localScale = new Vector3(Scale_x, 1, 1);
        _2_Text_inProgressBar.text = newText_Left +" / "+ newText_Right;

        _Skin._Set(index_Skin);
        _Skin._Set_Color_White();
    }
}
