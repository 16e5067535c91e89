/*
 * Runs a floating on-screen joystick. Pointer down places the pad so the stick matches the
 * player's current scaled position. Drag writes the stick offset, divided by the pad radius, into
 * the player's Posi_Scaled, and release hides the pad. A touch counter makes drags do nothing
 * while more than one finger is down. While time is stopped the pad follows the stick instead of
 * moving the player. The stage skin index picks the pad shape: a circle, or an 8-, 5- or 6-sided
 * polygon that the stick is clamped to.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class _Game_Player_3_JoystickPad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerExitHandler {
    private _Game_Player_1_Data data;

    public GameObject Child_Joystick;
    private RectTransform Rect;
    private Image imgBackG, imgStick;
    /// <summary>
    /// Pad radius in world units, computed as half the rect width times its world scale; it is
    /// recomputed on enable and when the sensitivity step changes.
    /// </summary>
    private float jsRadi;

    [SerializeField] private Slider Slider_Sensitivity;
    int Sensitivity_Step = -1;

    public int touchCount;
    bool isMulti;

    void Awake() {
        Rect = Child_Joystick.GetComponent<RectTransform>();
    }
    void Start() {
        data = _Singleton<_Game_Data>._Instance.Player;
        imgBackG = Child_Joystick.transform.Find("imgBackG").GetComponent<Image>();
        imgStick = Child_Joystick.transform.Find("imgStick").GetComponent<Image>();
        imgBackG.enabled = false;
        imgStick.enabled = false;

        Slider_Sensitivity.onValueChanged.AddListener(delegate (float a) {
            // Only a change of step, not every slider value, recomputes the radius.
            if (Sensitivity_Step == _Slider_Sensitivity._Sensitivity_Step) return;
            Sensitivity_Step = _Slider_Sensitivity._Sensitivity_Step;

            jsRadi = Rect.transform.lossyScale.x * Rect.rect.width / 2;
        });
    }
    private void OnEnable() {
        jsRadi = Rect.transform.lossyScale.x * Rect.rect.width / 2;
    }
    public void OnPointerDown(PointerEventData touch) {
        ++touchCount;
        // An extra finger just sets isMulti; the next single-finger drag re-anchors the pad
        // instead of jumping the player.
        if(touchCount > 1) {
            isMulti = true;
            return;
        }
        isMulti = false;

        if (_Singleton<_Game_Data>._Instance.GameState == _Enum_GameState.PlayerDead) return;

        // The Posi_Scaled offset keeps the player still: at (0.5, 0) and radius 100 the pad centre
        // sits 50 units left of the touch.
        Rect.position = touch.position - jsRadi * data.Posi_Scaled;
        imgBackG.enabled = true;
        imgStick.enabled = true;
    }

    public void OnDrag(PointerEventData touch) {
        if (touchCount > 1) return;

        if (isMulti) {
            isMulti = false;
            Rect.position = touch.position - jsRadi * data.Posi_Scaled;
            return;
        }

        if (_Singleton<_Game_Data>._Instance.GameState == _Enum_GameState.PlayerDead) return;

        if (Time.timeScale == 1) {
            Vector3 Direction = (Vector3)touch.position - Rect.position;
            int SelectedSkinIndex = _Singleton<_Data>._Instance.SkinIndex_Stage;
            // Circular pad: dragging past the radius drags the pad along and caps Direction at
            // jsRadi. Example: radius 100 and a touch 150 to the right move the pad 50 and leave
            // Direction at 100.
            if (SelectedSkinIndex == 0 || SelectedSkinIndex == 4) {
                if (Direction.magnitude >= jsRadi) {
                    Rect.transform.position += Direction - Direction.normalized * jsRadi;
                    Direction = Direction.normalized * jsRadi;
                }
            }
            else {
                int numberOfDirection = 0;
                float Rotation = 0;

                if (SelectedSkinIndex == 1) {
                    numberOfDirection = 8;
                }
                else if (SelectedSkinIndex == 2) {
                    numberOfDirection = 5;
                }
                else if (SelectedSkinIndex == 3 || SelectedSkinIndex == 5) {
                    numberOfDirection = 6;
                    Rotation = 30f;
                }

                float anglePerSide = 360f / numberOfDirection;
                // For a regular polygon with vertices on jsRadi, cos of half the side angle times
                // the radius is the distance from the centre to each side.
                float cosAngle = Mathf.Cos(anglePerSide * 0.5f * 3.141592f / 180);
                Vector3 Absolute_Normal = Quaternion.Euler(0, 0, Rotation) * - Vector3.up;

                // Turns the side normal in anglePerSide steps, starting straight down and turned
                // by Rotation, until it is within half a side of the drag, which picks the side
                // the drag crosses.
                for (int i = 1; i <= numberOfDirection; ++i) {
                    if (Mathf.Abs(Vector3.Angle(Absolute_Normal, Direction)) <= anglePerSide * 0.5f) {
                        break;
                    }

                    Absolute_Normal = Quaternion.Euler(0, 0, anglePerSide) * Absolute_Normal;
                }

                float dotWithNormal = Vector3.Dot(Absolute_Normal, Direction);
                float dotWithVertex = cosAngle * jsRadi;

                // Past that side, Direction is scaled back onto it and the pad moves by the
                // excess. Example: with 8 sides and radius 100 the side sits about 92.4 out, so a
                // drag reaching 184.8 along the normal is halved.
                if ( dotWithNormal >= dotWithVertex) {
                    Rect.transform.position += Direction - Direction * dotWithVertex / dotWithNormal;
                    Direction *= dotWithVertex / dotWithNormal;
                }
            }

            // Dividing by the radius keeps Posi_Scaled within length 1; the player's movement
            // multiplies it back by Field_Radi.
            Direction /= jsRadi;
            data.Posi_Scaled = Direction;
        }
        else {
            // While time is stopped the player does not move; the pad is placed so the stick keeps
            // its last offset from the centre.
            Rect.position = imgStick.rectTransform.position - (Vector3)data.Posi_Scaled * jsRadi;
        }
        imgStick.rectTransform.position = touch.position;
    }
    public void OnPointerUp(PointerEventData touch) {
        --touchCount;
        if (touchCount < 0) {
            touchCount = 0;
        }

        if (_Singleton<_Game_Data>._Instance.GameState == _Enum_GameState.PlayerDead) return;

        imgBackG.enabled = false;
        imgStick.enabled = false;
    }
    /// <summary>
    /// Exit also lowers the counter, clamped at zero as in OnPointerUp.
    /// </summary>
    public void OnPointerExit(PointerEventData touch) {
        --touchCount;
        if (touchCount < 0) {
            touchCount = 0;
        }
    }
    private void OnDisable() {
        imgBackG.enabled = false;
        imgStick.enabled = false;
    }
}
