/*
 * Holds the player's field radius, scaled position and item timers, and turns the shield and
 * potion effects on and off. Getting either item does nothing once the state is PlayerDead.
 * _Game_Player_Update_1_ETC counts the timers down and calls the Lose methods at zero. The potion
 * tints both the in-game and background player skins red, and losing it restores white, the idle
 * expression and the original scale.
 */
using UnityEngine;

public class _Game_Player_1_Data : MonoBehaviour {
    [HideInInspector] public float Field_Radi;

    [SerializeField] private GameObject Child_Effect_Shield;
    public PolygonCollider2D Col;
    public Rigidbody2D rigid2D;

    public _Character_Skin_SpriteRenderer _Skin;

    [HideInInspector] public Vector2 Posi_Scaled = Vector2.zero;

    [SerializeField]
    private AudioSource Sound_Item_Potion;

    public float _Item_Shield_Timer;
    public float _Item_Potion_Timer;
    public Vector3 Scale_Ori = Vector3.zero;


    void Awake() {
        DataInit();
    }

    public void DataInit() {
        // A nonzero radius set earlier is kept; zero falls back to 4.6.
        if (Field_Radi == 0) {
            Field_Radi = 4.6f;
        }
        _Skin._Set();
        Posi_Scaled = Vector3.zero;
        // Posi_Scaled is zero, so this puts the player at the field centre.
        transform.position = Field_Radi * Posi_Scaled;

        _Item_Shield_Lose();
        _Item_Potion_Lose();
    }
    public void _Item_Shield_Get() {
        if(_Singleton<_Game_Data>._Instance.GameState == _Enum_GameState.PlayerDead) {
            return;
        }
        // The shield lasts 4 seconds; Update_Shield counts it down.
        _Item_Shield_Timer = 4;
        Child_Effect_Shield.SetActive(true);
    }
    public void _Item_Shield_Lose() {
        _Item_Shield_Timer = 0;
        Child_Effect_Shield.SetActive(false);
    }
    public void _Item_Potion_Get() {
        if (_Singleton<_Game_Data>._Instance.GameState == _Enum_GameState.PlayerDead) {
            return;
        }

        // Update_Potion uses the time left to blink the skin and to grow and then shrink the
        // player.
        _Item_Potion_Timer = 3;

        Sound_Item_Potion.Play();

        _Skin._Set_Color_Red();
        _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Expression(CharacterSkinExpression._Potion);
        _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Color_Red();
    }
    public void _Item_Potion_Lose() {
        _Item_Potion_Timer = 0;
        transform.localScale = Scale_Ori;

        _Skin._Set_Color_White();
        _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Expression(CharacterSkinExpression._Idle);
        _Singleton<_Main_Manager_2_Background>._Instance._Skin_Player._Set_Color_White();
    }
}
