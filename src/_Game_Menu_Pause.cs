/*
 * Pauses the game while this menu is active and runs a three-second countdown before play resumes.
 * Enabling sets timeScale to 0, unless the player is dead, in which case the menu turns itself
 * off. _Continue starts the countdown and hides the inner panel. Update then scales and fades the
 * 3, 2 and 1 sprites on unscaled time, and at zero it restores timeScale and disables the menu.
 * The home button works only when no countdown is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Game_Menu_Pause : _Singleton<_Game_Menu_Pause> {
    public _Button Button_GoToMain;
    public _Button Button_Continue;
    public _Button OutSide;
    public GameObject InSide;

    public Sprite sprite_Countdonw_3;
    public Sprite sprite_Countdonw_2;
    public Sprite sprite_Countdonw_1;
    public Image Child_Countdown;
    float timer_Continue;

    [SerializeField] private _Game_Menu_GameOver_0 GameOverMenu;

    protected override void Awake() {
        base.Awake();
        gameObject.SetActive(false);
    }
    private void OnEnable() {
        if(_Singleton<_Game_Data>._Instance.GameState != _Enum_GameState.PlayerDead) {
            Time.timeScale = 0;
            Child_Countdown.enabled = false;
            _Singleton<_Manager_2_Sound>._Instance.PauseSound();
        }
        else {
            gameObject.SetActive(false);
        }
    }
    void Update() {

        if(timer_Continue > 0) {
            // Unscaled time is needed because timeScale is 0 here; the _Check_IsPaused factor lets
            // the countdown advance only when it returns nonzero.
            timer_Continue -= Time.unscaledDeltaTime * _Singleton<_Data>._Instance._Check_IsPaused();

            if (timer_Continue > 2) {
                Child_Countdown.sprite = sprite_Countdonw_3;
                Child_Countdown.SetNativeSize();
                // Scale shrinks from 1.54 at 3.0 to 0.14 at 2.0 (2.5 gives 0.84), so each digit
                // shrinks over its second while alpha fades in the last half.
                Child_Countdown.transform.localScale = Vector3.one * (timer_Continue - 1.9f) * 1.4f;
                if (timer_Continue <= 2.5f) {
                    Child_Countdown.color = new Color(1, 1, 1, (timer_Continue - 2) / 0.5f);
                }
                else {
                    Child_Countdown.color = Color.white;
                }
            }
            else if (timer_Continue > 1) {
                Child_Countdown.sprite = sprite_Countdonw_2;
                Child_Countdown.SetNativeSize();
                Child_Countdown.transform.localScale = Vector3.one * (timer_Continue - 0.9f) * 1.4f;
                if (timer_Continue <= 1.5f) {
                    Child_Countdown.color = new Color(1, 1, 1, timer_Continue - 1f) / 0.5f;
                }
                else {
                    Child_Countdown.color = Color.white;
                }
            }
            else if (timer_Continue <= 1) {
                Child_Countdown.sprite = sprite_Countdonw_1;
                Child_Countdown.SetNativeSize();
                Child_Countdown.transform.localScale = Vector3.one * (timer_Continue + 0.1f) * 1.4f;
                if (timer_Continue <= 0.5f) {
                    Child_Countdown.color = new Color(1, 1, 1, timer_Continue / 0.5f);
                }
                else {
                    Child_Countdown.color = Color.white;
                }
            }

            // At zero the game resumes and the menu disables itself; the PauseSound call made on
            // enable is made again here.
            if (timer_Continue <= 0) {
                timer_Continue = 0;
                Time.timeScale = 1;
                InSide.SetActive(true);
                _Singleton<_Main_Manager_1_Event>._Instance._SetJoysticPadOrder_2();
                Child_Countdown.enabled = false;
                _Singleton<_Manager_2_Sound>._Instance.PauseSound();
                gameObject.SetActive(false);
            }
        }
        Check_GoToMain();

        // The continue button and the area outside the panel both start the countdown; _Continue
        // ignores them while one runs.
        if (Button_Continue._CheckTouch() || OutSide._CheckTouch()) {
            _Continue();
        }
    }
    void Check_GoToMain() {
        if (!Button_GoToMain._CheckTouch()) return;
        // Returning to the main menu is blocked during the countdown.
        if(timer_Continue > 0f) { return; }
        _Singleton<_Main_Manager_1_Event>._Instance.ReturnToMain();
        _Singleton<_Manager_2_Sound>._Instance.StopSound();
        _Singleton<_Manager_2_Sound>._Instance.RunBGM_Game();
        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Homebutton", "home pause");

        GameOverMenu.OnDisable();
        gameObject.SetActive(false);
    }

    public void _Continue() {
        if(timer_Continue > 0f) { return; }
        _Event_Continue();
    }
    public void _Event_Continue() {
        timer_Continue = 3;
        InSide.SetActive(false);
        Child_Countdown.enabled = true;
        _Singleton<_Main_Manager_1_Event>._Instance._SetJoysticPadOrder_Last();
    }
}
