/*
 * Holds one arrow's state and sets it up. InitSetting aims the arrow at a target. _IsStart shows
 * it with the idle skin sprite and plays its sound. _GetIce freezes it with the ice sprite. _IsOut
 * hides it and lowers the manager's remaining-arrow count, and its isOut guard makes it act once
 * per launch. _Game_Arrow_4_Update_ETC reads Speed, Forward and timer_Ice each frame to move the
 * arrow or run down its freeze.
 */
using UnityEngine;
using UnityEngine.UI;
public class _Game_Arrow_1_Data : MonoBehaviour {
    [HideInInspector] public float Speed;
    [HideInInspector] public float timer_Ice;
    public bool isOut;

    public Vector3 Forward = Vector3.zero;
    [SerializeField] private SpriteRenderer MainImage;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Collider2D Col;

    public Transform TRF;
    public Rigidbody2D rigid2D;

    /// <summary>
    /// Shared by every arrow; the first one enabled fetches the manager singleton.
    /// </summary>
    public static _Game_Manager_2_Arrow Manager = null;

    void OnEnable() {
        if (!_Singleton<_Data>._Instance.Enable_Effect) {
            audioSource.volume = 0;
        }
        else {
            audioSource.volume = 1;
        }

        if( Manager == null) {
            Manager = _Singleton<_Game_Manager_2_Arrow>._Instance;
        }
    }


    public void InitSetting(float speed, Vector3 Target, float dAngle) {

        Vector3 dPosi;
        float angle;

        dPosi = Target - TRF.position;
        // Angle from +y to the target in degrees, first as 0–90, which the quadrant checks turn
        // clockwise 0–360. Example: dx=1, dy=-1 gives 45, then 180-45=135.
        angle = Mathf.Atan(Mathf.Abs(dPosi.x / dPosi.y)) * 57.29579f;

        if (dPosi.x >= 0 && dPosi.y <= 0) {
            angle = 180 - angle;
        }
        else if (dPosi.x <= 0 && dPosi.y <= 0) {
            angle = 180 + angle;
        }
        else if (dPosi.x <= 0 && dPosi.y >= 0) {
            angle = 360 - angle;
        }

        // Negated around z so angles turn clockwise; Forward is read after this so it follows the
        // aim.
        TRF.localEulerAngles = - Vector3.forward * (angle + dAngle);

        Speed = speed;
        Forward = TRF.up;

    }
    public void _IsOut() {
        if (isOut) { 
            return;
        }       
        isOut = true;
        timer_Ice = 0;
        gameObject.SetActive(false);
        if (Manager._Number_Arrow_Remain > 0) {
            Manager._Number_Arrow_Remain -= 1;
        }
    }
    public void _IsStart() {
        isOut = false;
        timer_Ice = 0;
        gameObject.SetActive(true);

        audioSource.Play();

        MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Prefabs_Sprite_Arrow_Idle[_Singleton<_Data>._Instance.SkinIndex_Stage];
        MainImage.color = Color.white;
    }

    public void _GetIce() {
        timer_Ice = 2;
        MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Prefabs_Sprite_Arrow_Ice[_Singleton<_Data>._Instance.SkinIndex_Stage];
    }
}
