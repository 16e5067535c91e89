/*
 * Ties the joystick size to a whole-number sensitivity step saved in PlayerPrefs, defaulting to 6.
 * Every instance registers in a static list on Awake, and _InitSetting reloads the saved step into
 * all of them. Moving a slider rounds it to a whole step, saves it if it changed and rescales the
 * pad and stick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Slider_Sensitivity : MonoBehaviour
{
    /// <summary>
    /// Shared by all sliders; -1 until a saved step is first loaded.
    /// </summary>
    public static int _Sensitivity_Step = -1;

    [SerializeField]
    private Slider Slider_Sensitivity;
    [SerializeField]
    private Transform Trf_Joystick_Pad;
    [SerializeField]
    private Transform Trf_Joystick_Stick;

    private static List<_Slider_Sensitivity> List_Slider = new List<_Slider_Sensitivity>();
    void Awake()
    {
        List_Slider.Add(this);
    }
    void OnEnable()
    {
        _Sensitivity_Step = PlayerPrefs.GetInt("_Sensitivity_Step", 6);
        this.Slider_Sensitivity.value = _Sensitivity_Step;
        // Pad scale is 4 - 0.5·(step - 8): step 6 gives 5, step 8 gives 4. The stick scale is 2.5
        // divided by that, so 0.5 at step 6.
        this.Trf_Joystick_Pad.localScale = Vector3.one * (4f - 0.5f * (_Sensitivity_Step - 8));
        this.Trf_Joystick_Stick.localScale = Vector3.one * (2.5f) / (4f - 0.5f * (_Sensitivity_Step - 8));
        this._Set_Sensitivity();
    }

    public void _Set_Sensitivity()
    {
        int curSlider = Mathf.RoundToInt(this.Slider_Sensitivity.value);
        this.Slider_Sensitivity.value = curSlider;

        // An unchanged step causes no save and no rescale.
        if (curSlider == _Sensitivity_Step) return;

        _Sensitivity_Step = curSlider;
        PlayerPrefs.SetInt("_Sensitivity_Step", _Sensitivity_Step);
        this.Trf_Joystick_Pad.localScale = Vector3.one * (4f - 0.5f * (_Sensitivity_Step - 8));
        this.Trf_Joystick_Stick.localScale = Vector3.one * (2.5f) / (4f - 0.5f * (_Sensitivity_Step - 8));
    }
    public static void _InitSetting()
    {
        // The static step is updated first, so each _Set_Sensitivity call below finds it equal and
        // only rounds the slider value.
        _Sensitivity_Step = PlayerPrefs.GetInt("_Sensitivity_Step", 6);

        // Every slider that has woken is refreshed.
        int count = List_Slider.Count;
        for (int i = 0; i < count; i++)
        {
            List_Slider[i].Slider_Sensitivity.value = _Sensitivity_Step;
            List_Slider[i]._Set_Sensitivity();
        }
    }

    /// <summary>
    /// These only move the slider by one; rounding and saving happen when _Set_Sensitivity runs.
    /// </summary>
    public void _Button_Plus()
    {
        this.Slider_Sensitivity.value++;
    }
    public void _Button_Minus()
    {
        this.Slider_Sensitivity.value--;
    }
}
