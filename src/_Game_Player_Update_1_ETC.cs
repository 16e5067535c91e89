/*
 * Drives the player every LateUpdate. It moves the player toward the joystick target, resolves
 * hits with arrows and stars, and counts down the shield and potion timers, blinking and resizing
 * the player under the potion. An arrow hit with no ice, potion or shield starts the death
 * sequence. That sequence sets PlayerDead, stops time, shakes the camera on unscaled time and then
 * opens the game-over menu. On a new high score a hop animation runs on Anchor while the state
 * stays PlayerDead. Anchor_Ori records the anchor's starting world position so that enable and
 * disable can put it back.
 */
using System.Collections;
using UnityEngine;

public class _Game_Player_Update_1_ETC : MonoBehaviour {

    private _Game_Data MainData;
    private _Game_Player_1_Data data;
    public Transform TRF;
    /// <summary>
    /// Reused buffer for Collider2D.Cast so no array is allocated each frame; only the first
    /// number_Collider entries belong to the current sweep.
    /// </summary>
    private RaycastHit2D[] Result = new RaycastHit2D[100];

    private float Timer_Potion = 2.25f;
    float timer_Color;
    bool isRed = true;

    SpriteRenderer ingameSPR;
    private IEnumerator Coroutine_Animation_PlayerDead;
    public Transform Anchor;
    public Vector3 Anchor_Ori = Vector3.zero;
    private IEnumerator Coroutine_Animation_NewHighScore;
    void Start() {
        MainData = _Singleton< _Game_Data>._Instance;
        data = MainData.Player;
    }
    private void OnEnable() {
        if(Anchor_Ori != Vector3.zero) {
            Anchor.transform.position = Anchor_Ori;
        }
    }
    private void OnDisable() {
        if (Anchor_Ori != Vector3.zero) {
            Anchor.transform.position = Anchor_Ori;
        }
    }

    private void LateUpdate() {
        Update_Movement();
        Update_Shield();
        Update_Potion();
    }

    private void Update_Movement() {
        // Clears last frame's hits, using the first slot as the sign that the buffer was written.
        if (Result[0].collider != null) {
            System.Array.Clear(Result, 0, Result.Length);
        }
        if(MainData.GameState == _Enum_GameState.PlayerDead) { return; }

        // Vector from the player to the joystick target, which is Posi_Scaled times Field_Radi in
        // world space.
        Vector2 Direction = data.Posi_Scaled * data.Field_Radi - (Vector2)TRF.position;

        if (Direction == Vector2.zero) return;

        // Moves shorter than 0.3 skip the sweep and snap straight to the target at the end.
        if (Direction.magnitude >= 0.3f) {

            float ray_Distance = Direction.magnitude;
            Direction = Direction.normalized;

            // Sweeps the player's polygon collider along the whole move, so arrows and stars in
            // between are still caught.
            int number_Collider = data.Col.Cast(Direction, Result, ray_Distance);

            for (int i = 0; i < number_Collider; ++i) {

                if (Result[i].collider != null) {
                    // Hits whose object lies outside the field radius are ignored.
                    if(Result[i].transform.position.magnitude > data.Field_Radi) {
                        continue;
                    }
                    if (Result[i].collider.CompareTag("Arrow")) {
                        // A frozen arrow, an active shield or an active potion lets the player
                        // pass through and resolve the hit without stopping.
                        if (Result[i].collider.GetComponent<_Game_Arrow_1_Data>().timer_Ice > 0 || data._Item_Shield_Timer > 0 || data._Item_Potion_Timer > 0) {
                            OnTriggerStay2D(Result[i]. collider);
                        }
                        else {
                            // Otherwise the player steps 0.1 at a time until it is within 0.1 of
                            // the contact point, so it stops at the arrow. Posi_Scaled is
                            // rewritten to that spot, and the return skips the final snap. A hit
                            // 0.35 away takes up to four steps.
                            for(float moved = 0; moved < Result[i].distance; moved += 0.1f) {
                                if( ( TRF.position - (Vector3)Result[i].point ).magnitude < 0.1f  ) {
                                    OnTriggerStay2D(Result[i].collider);
                                    data.Posi_Scaled = TRF.position / data.Field_Radi;
                                    break;
                                }
                                TRF.position = TRF.position + 0.1f * (Vector3)Direction;
                            }
                            return;
                        }
                    }
                    else if (Result[i].collider.CompareTag("Star")) {
                        OnTriggerStay2D(Result[i].collider);
                    }
                }
            }
        }
        // Normal case: place the player exactly on the joystick target.
        TRF.position = data.Field_Radi * data.Posi_Scaled;
    }
    private void Update_Shield() {
        if (data._Item_Shield_Timer > 0) {
            data._Item_Shield_Timer -= Time.deltaTime;
            if (data._Item_Shield_Timer <= 0) {
                data._Item_Shield_Lose();
            }
        }
    }
    private void Update_Potion() {
        // Zero means no potion; _Item_Potion_Lose sets exactly 0, so this check holds afterwards.
        if(data._Item_Potion_Timer == 0) { return; }

        data._Item_Potion_Timer -= Time.deltaTime;
        if (data._Item_Potion_Timer <= 0) {
            data._Item_Potion_Lose();
            // Reset so the next potion starts with a 2.25-second red phase.
            Timer_Potion = 2.25f;
            isRed = true;
            return;
        }

        // Each white phase ends once the remaining time falls to 75% of what was left when it
        // began, and each later red flash lasts 0.1 s, so the blinks quicken. From 3 s: red until
        // 0.75 left, white until 0.5625, red until 0.4625, then white until about 0.347.
        if (isRed == false) {
            if (data._Item_Potion_Timer <= Timer_Potion) {
                Timer_Potion = 0.1f;

                data._Skin._Set_Color_Red();
                _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Color_Red();

                isRed = true;
            }
        }
        else if (isRed == true) {
            Timer_Potion -= Time.deltaTime;
            if (Timer_Potion <= 0) {
                Timer_Potion = data._Item_Potion_Timer * 0.75f;
                if (Timer_Potion <= 0.1f) { Timer_Potion = 0.1f; }
                data._Skin._Set_Color_White();
                _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Color_White();

                isRed = false;
            }
        }

        // Scale grows by Scale_Ori every 0.8 s up to double, and in the last 0.8 s shrinks back to
        // Scale_Ori at the same rate; from 3 s it reaches double at 2.2 left.
        if (data._Item_Potion_Timer <= 0.8f) {
            transform.localScale -= Time.deltaTime * data.Scale_Ori / 0.8f;
            if (transform.localScale.x < data.Scale_Ori.x) {
                transform.localScale = data.Scale_Ori;
            }
        }
        else {
            transform.localScale += Time.deltaTime * data.Scale_Ori / 0.8f;
            if (transform.localScale.x > data.Scale_Ori.x * 2) {
                transform.localScale = data.Scale_Ori * 2;
            }
        }
    }

    /// <summary>
    /// Update_Movement calls this with sweep hits, and Unity calls it for trigger contacts. A star
    /// adds to the star total and a PlayerPrefs in-game count, then hides itself. An arrow is
    /// absorbed by ice, then potion, then shield, checked in that order; otherwise the death
    /// coroutine starts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D Col) {
        if (Col.CompareTag("Star")) {
            _Game_Star_0_Data star = Col.GetComponent<_Game_Star_0_Data>();
            _Singleton<_Data>._Instance._AddStar(star.Number_of_Star);
            int Number = PlayerPrefs.GetInt("Number_GetStar_inGame", 0);
            PlayerPrefs.SetInt("Number_GetStar_inGame", Number + star.Number_of_Star);
            _Singleton<_Game_Manager_3_Item>._Instance._Number_getStar += star.Number_of_Star;
            Col.transform.localPosition = Vector3.zero;
            Col.gameObject.SetActive(false);

            _Singleton<_Game_Manager_3_Item>._Instance._Item_Remain = false;
        }
        else if (Col.CompareTag("Arrow")) {
            _Game_Arrow_1_Data aData = Col.GetComponent<_Game_Arrow_1_Data>();
            if (aData.timer_Ice > 0) {
                // An arrow still in its first second of ice (timer above 1) is removed; one
                // already fading is left alone, and neither case harms the player.
                if (aData.timer_Ice > 1) {
                    aData._IsOut();
                }
                return;
            }
            if (data._Item_Potion_Timer > 0) {
                aData._IsOut();
                aData.transform.localPosition = Vector3.zero;
                return;
            }
            if(data._Item_Shield_Timer > 0) {
                aData._IsOut();
                aData.transform.localPosition = Vector3.zero;
                // A shield absorbs exactly one arrow.
                data._Item_Shield_Lose();
                return;
            }
            // The stored coroutine stops death from starting twice; it is cleared at the end of
            // the sequence.
            if(Coroutine_Animation_PlayerDead != null) { return; }

            Coroutine_Animation_PlayerDead = Animation_PlayerDead();
            StartCoroutine(Coroutine_Animation_PlayerDead);
        }
    }
    private IEnumerator Animation_PlayerDead() {
        if(_Game_Menu_Pause._Instance != null && _Game_Menu_Pause._Instance.gameObject.activeSelf) {
            _Game_Menu_Pause._Instance.gameObject.SetActive(false);
        }

        _Singleton<_Game_Data>._Instance.GameState = _Enum_GameState.PlayerDead;

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        // Time is stopped, so the shake below and the high-score hop run on unscaled time.
        Time.timeScale = 0;

        if (_Singleton<_Game_Data>._Instance.timer_Game > _Singleton<_Data>._Instance.Score_High) {
            data._Skin._Set_Expression( CharacterSkinExpression._HighScore);

            _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Expression(CharacterSkinExpression._HighScore);
            // Any running hop is stopped so only one instance moves Anchor.
            if(Coroutine_Animation_NewHighScore != null) {
                StopCoroutine(Coroutine_Animation_NewHighScore);
                Coroutine_Animation_NewHighScore = null;
            }
            Coroutine_Animation_NewHighScore = Animation_NewHighScore();
            StartCoroutine(Coroutine_Animation_NewHighScore);
        }
        else {
            data._Skin._Set_Expression(CharacterSkinExpression._Dead);
            _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Expression(CharacterSkinExpression._Dead);
        }
        _Singleton<_Manager_2_Sound>._Instance._GetSoundObject(PrefabSound._GameOver_1_HighScoreFail);


        // Shake amplitude starts at 0.5 and falls linearly to 0 over 0.5 unscaled seconds; the
        // camera keeps z at -10 and returns to the origin afterwards.
        float power = 0.5f;
        float power_speed = power / 0.5f;

        Camera mainCam = Camera.main;
        mainCam.transform.position = (Vector3)Random.insideUnitCircle * power + new Vector3(0, 0, -10);

        while (power > 0) {
            yield return null;
            power -= power_speed * Time.unscaledDeltaTime;
            mainCam.transform.position = (Vector3)Random.insideUnitCircle * power + new Vector3(0, 0, -10);
        }
        mainCam.transform.position = new Vector3(0, 0, -10);

        if (_Singleton<_Game_Data>._Instance.timer_Game > _Singleton<_Data>._Instance.Score_High) {
            _Singleton<_Manager_2_Sound>._Instance._GetSoundObject(PrefabSound._GameOver_2_HighScoreSuccess);
        }

        // Touch comes back only after the shake, and then the game-over menu opens.
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();

        _Singleton<_Game_Manager_1_Menu>._Instance._GameOver();

        Coroutine_Animation_PlayerDead = null;
    }

    /// <summary>
    /// Each hop rises along Anchor's tilted up axis at 3 units/s while tilting 30°/s. It then falls
    /// at 3.6 units/s while untilting at 40°/s until back at the starting height. The tilt side
    /// flips every hop. Loops while the state is PlayerDead, then restores the starting pose.
    /// </summary>
    private IEnumerator Animation_NewHighScore() {
        if(Anchor_Ori == Vector3.zero) {
            // Only the first run records the original position, so a restart mid-hop does not
            // store a displaced one.
            Anchor_Ori = Anchor.transform.position;
        }

        Vector3 Ori = Anchor.localPosition;

        float Speed = 3;
        float zRota = 0;
        float zRota_Direction = 1;

        Anchor.localRotation = Quaternion.Euler(0, 0, zRota_Direction * zRota);
        float Bottom = Ori.y;
        float Height = Bottom + 0.5f;

        while (MainData.GameState == _Enum_GameState.PlayerDead) {
            while (true) {
                yield return null;
                // The _Check_IsPaused factor holds the hop still when it returns zero, even though
                // timeScale is already 0.
                float dTime = Time.unscaledDeltaTime * _Singleton<_Data>._Instance._Check_IsPaused();

                zRota += 30 * dTime;
                Anchor.localRotation = Quaternion.Euler(0, 0, zRota_Direction * zRota);

                Anchor.localPosition += Anchor.up * Speed * dTime;

                // A positive tilt ends the rise 0.5 above the bottom; the mirrored tilt ends it
                // once x moves back past the start, undoing the previous hop's sideways drift.
                if (zRota_Direction == 1) {
                    if (Anchor.localPosition.y > Height) {
                        break;
                    }
                }
                else {
                    if (Anchor.localPosition.x > Ori.x) {
                        Anchor.localPosition = new Vector3(Ori.x, Anchor.localPosition.y, 0);
                        break;
                    }
                }
            }
            while (Anchor.localPosition.y > Bottom) {
                yield return null;

                float dTime = Time.unscaledDeltaTime * _Singleton<_Data>._Instance._Check_IsPaused();

                if (zRota > 0) {
                    zRota -= 40 * dTime;
                    if (zRota < 0) { zRota = 0; }
                    Anchor.localRotation = Quaternion.Euler(0, 0, zRota_Direction * zRota);
                }

                Anchor.localPosition += (- Vector3.up) * dTime * Speed * 1.2f;
            }

            // Snaps to the exact bottom before the tilt direction flips.
            Anchor.localPosition = new Vector3(Anchor.localPosition.x, Bottom, 0);

            zRota_Direction *= -1;
            zRota = 0;
        }

        Anchor.localPosition = Ori;
        Anchor.localRotation = Quaternion.identity;
        Coroutine_Animation_NewHighScore = null;
    }

}
