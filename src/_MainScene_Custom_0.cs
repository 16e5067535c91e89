/*
 * Lets the user load a photo from the device gallery, frame it inside a mask, and save that
 * framing to one of several slots. Opening and closing the menu animate Base's scale while touch
 * input is turned off. _Setting restores saved slots from PlayerPrefs and from PNG files on its
 * first call; later calls only refresh the lock cover on slot 0. Update polls the buttons, and
 * LateUpdate keeps the picture covering the mask. Picker callbacks registered in Awake load the
 * chosen file, then ImageLoad shrinks it to fit. Coroutine_ImageSave writes the picture's
 * transform and pixels back to the selected slot.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Custom_0 : MonoBehaviour
{
    /********************/
    [HideInInspector] public bool _isSkinOpened;
    /********************/
    [SerializeField] Transform Base;
    /********************/
    [SerializeField] Kakera.Unimgpicker Asset_ImagePicker;
    /********************/
    public _Button Button_GoBack;
    public _Button Button_Image_Save;
    public _Button Button_Image_Rotate_Clockwise;
    public _Button Button_Image_Rotate_Clockwise_Anti;
    public _Button Button_Image_Load;
    /********************/
    [SerializeField] Image Cover_Slot0;
    /// <summary>
    /// Slot buttons. The first child of each holds its check-mark Image, and _Setting sizes every
    /// per-slot array from this length.
    /// </summary>
    public _Button[] _Slots;
    /// <summary>
    /// _Setting treats an empty array as "not set up yet" and fills it from the slot buttons on
    /// that first call.
    /// </summary>
    public Image[] _SlotsCheck;
    /// <summary>
    /// Cached copies of each slot's saved framing, indexed by slot. Position and rotation default
    /// to 0 and scale defaults to 1.
    /// </summary>
    float[] SavedImage_xPosi;
    float[] SavedImage_yPosi;
    float[] SavedImage_zRota;
    float[] SavedImage_Scale;
    /********************/
    public Image Image_Picture;
    [SerializeField] RectTransform Mask_Picture;
    /********************/
    public GameObject Prefab_Loading;
    public GameObject Background_Loading;
    /********************/
    public Image _Photo_0;
    public Image _Photo_1;
    /********************/
    int index_SelectedSlot = 1;
    /********************/
    float Scale_0 = 0.01f;
    /// <summary>
    /// The open animation scales Base from Scale_0 up to this value, and the close animation scales
    /// it back down.
    /// </summary>
    float Scale_1 = 0.9f;
    /********************/
    string[] Key_xPosi;
    /// <summary>
    /// PlayerPrefs keys for each slot, built as a prefix plus the slot index, for example
    /// "Key_yPosi1" for slot 1.
    /// </summary>
    string[] Key_yPosi;
    string[] Key_zRota;
    string[] Key_Scale;
    /********************/
    bool checkCor;
    /********************/
    void Awake()
    {
        // Handlers are added once here, not in OnEnable, so reopening the menu does not stack
        // duplicate picker callbacks.
        Asset_Awake();
    }
    void OnEnable()
    {
        // A clear colour marks "no photo loaded". Coroutine_ImageSave reads it to decide between
        // writing the slot file and deleting it.
        Image_Picture.color = Color.clear;
        Prefab_Loading.SetActive(false);
        Background_Loading.SetActive(false);

        _Setting();

        // Stopping by name first keeps a quick re-enable from running two open animations at once.
        StopCoroutine("Coroutine_MenuOpen");
        StartCoroutine("Coroutine_MenuOpen");
    }
    /// <summary>
    /// Takes 0.2 s. The rate is (0.9 - 0.01) / 0.2 = 4.45 scale units per second, added per frame
    /// as rate times deltaTime. The final assignment removes any overshoot left by the last frame.
    /// checkCor makes MenuExit ignore presses until the animation ends.
    /// </summary>
    IEnumerator Coroutine_MenuOpen()
    {
        checkCor = true;
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        Base.localScale = Vector3.one * Scale_0;

        float Value = (Scale_1 - Scale_0) / timer;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;

            Base.localScale += Vector3.one * Value * Time.deltaTime;
        }
        Base.localScale = Vector3.one * Scale_1;

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        checkCor = false;
    }
    public void MenuExit()
    {
        if (checkCor) return;

        // Stops every coroutine on this component, including any load or save still waiting on its
        // first frame.
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuExit");
    }
    /// <summary>
    /// Mirror of the open animation, shrinking from Scale_1 to Scale_0 at the same rate.
    /// </summary>
    IEnumerator Coroutine_MenuExit()
    {
        checkCor = true;
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        Base.localScale = Vector3.one * Scale_1;

        float Value = (Scale_1 - Scale_0) / timer;
        while (timer > 0)
        {
            timer -= Time.deltaTime;

            yield return null;

            Base.localScale -= Vector3.one * Value * Time.deltaTime;
        }

        Base.localScale = Vector3.one * Scale_0;

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();

        // Deactivating calls OnDisable right away, which reruns _Setting before the flag below is
        // cleared.
        gameObject.SetActive(false);

        checkCor = false;
    }
    /// <summary>
    /// If this menu was opened from the skin menu (_isSkinOpened set elsewhere), the skin menu is
    /// shown again when this one closes.
    /// </summary>
    void OnDisable()
    {
        _Setting();

        if (_isSkinOpened)
        {
            _isSkinOpened = false;
            _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Skin.SetActive(true);
        }
    }
    /// <summary>
    /// On the first call it builds the keys and arrays and checks only the selected slot. It reads
    /// each slot's saved framing and decodes its saved PNG into the slot photo. Slot 0 stays
    /// locked, with Cover_Slot0 shown and no file read, until PlayerPrefs holds a key named after
    /// player skin 0.
    /// </summary>
    public void _Setting()
    {
        if (_SlotsCheck.Length == 0)
        {
            Key_xPosi = new string[_Slots.Length];
            Key_yPosi = new string[_Slots.Length];
            Key_zRota = new string[_Slots.Length];
            Key_Scale = new string[_Slots.Length];

            _SlotsCheck = new Image[_Slots.Length];
            SavedImage_xPosi = new float[_Slots.Length];
            SavedImage_yPosi = new float[_Slots.Length];
            SavedImage_zRota = new float[_Slots.Length];
            SavedImage_Scale = new float[_Slots.Length];
            for (int i = 0; i < _Slots.Length; i++)
            {
                Key_xPosi[i] = "Key_xPosi" + i;
                Key_yPosi[i] = "Key_yPosi" + i;
                Key_zRota[i] = "Key_zRota" + i;
                Key_Scale[i] = "Key_Scale" + i;

                _SlotsCheck[i] = _Slots[i].transform.GetChild(0).GetComponent<Image>();
                if (i == index_SelectedSlot) _SlotsCheck[i].enabled = true;
                else _SlotsCheck[i].enabled = false;

                SavedImage_xPosi[i] = PlayerPrefs.GetFloat(Key_xPosi[i], 0);
                SavedImage_yPosi[i] = PlayerPrefs.GetFloat(Key_yPosi[i], 0);
                SavedImage_zRota[i] = PlayerPrefs.GetFloat(Key_zRota[i], 0);
                // A missing scale falls back to 1, so a slot with nothing saved keeps the image's
                // native size.
                SavedImage_Scale[i] = PlayerPrefs.GetFloat(Key_Scale[i], 1);

                Image Slot = null;
                // Slot index 0 uses _Photo_0 and every other index uses _Photo_1.
                if (i == 0) Slot = _Photo_0;
                else Slot = _Photo_1;
                // Hidden first. Each continue below leaves it hidden, and only a successful decode
                // in SetSlotImage makes it white.
                Slot.color = Color.clear;

                if (i == 0)
                {
                    if (PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[0].Name))
                        Cover_Slot0.enabled = false;
                    else
                    {
                        Cover_Slot0.enabled = true;
                        continue;
                    }
                }

                // For slot 1 this is persistentDataPath + "/Texture_CustomPicture1", the same path
                // Coroutine_ImageSave writes and deletes.
                string value_Path = Application.persistentDataPath + "/Texture_CustomPicture" + i;
                if (!File.Exists(value_Path))
                    continue;
                byte[] readValue_Texture = File.ReadAllBytes(value_Path);

                // A 1x1 placeholder. LoadImage replaces its size with the decoded image's size and
                // returns false on unreadable data.
                Texture2D texture = new Texture2D(1, 1);
                bool loadImageSuccess = texture.LoadImage(readValue_Texture);

                if (!loadImageSuccess)
                    continue;

                SetSlotImage(Slot, texture, i);
            }
        }
        else
        {
            if (PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[0].Name))
                Cover_Slot0.enabled = false;
            else Cover_Slot0.enabled = true;
        }
    }

    /// <summary>
    /// Shared by the startup restore and by saving. It wraps the texture in a centre-pivot sprite
    /// at 100 pixels per unit and sizes the Image to the texture's pixels. It then applies the
    /// slot's cached position, z rotation and scale.
    /// </summary>
    void SetSlotImage(Image slotImage, Texture2D imageTexture, int index)
    {
        if (slotImage.sprite != null)
            slotImage.sprite = null;

        Sprite sprite = Sprite.Create(
        imageTexture,
        new Rect(0, 0, imageTexture.width, imageTexture.height),
        new Vector2(0.5f, 0.5f),
        100.0f);
        slotImage.sprite = sprite;

        slotImage.SetNativeSize();
        slotImage.color = Color.white;

        slotImage.rectTransform.localPosition = new Vector2(SavedImage_xPosi[index], SavedImage_yPosi[index]);
        slotImage.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, SavedImage_zRota[index]));

        // Uniform x and y scale with z kept at 1. A saved scale of 0.5 gives (0.5, 0.5, 1).
        slotImage.rectTransform.localScale = (Vector3)(Vector2.one * SavedImage_Scale[index]) + Vector3.forward;
    }

    /*-----------------------------------------------------*/
    void Update()
    {
        if (Button_GoBack._CheckTouch())
        {
            MenuExit();
        }

        if (Button_Image_Save._CheckTouch())
        {
            ImageSave();

            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Photo", "photo save");
        }

        if (Button_Image_Rotate_Clockwise._CheckTouch())
        {
            // Positive z turns anti-clockwise on screen in Unity, so the clockwise button passes
            // -90.
            ImageRotate(-90);
        }

        if (Button_Image_Rotate_Clockwise_Anti._CheckTouch())
        {
            ImageRotate(90);
        }

        if (Button_Image_Load._CheckTouch())
        {
            StopCoroutine("Coroutine_ImageLoad");
            StartCoroutine("Coroutine_ImageLoad");

            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Photo", "photo load");
        }

        // Tapping locked slot 0 opens the challenge popup and leaves the selection unchanged. Any
        // other tap selects that slot and shows only its check mark.
        for (int i = 0; i < _SlotsCheck.Length; i++)
        {
            if (_Slots[i]._CheckTouch())
            {
                if (i == 0)
                {
                    if (!PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[0].Name))
                    {
                        _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_4_ChallengeSkin(0);
                        continue;
                    }
                }

                index_SelectedSlot = i;
                int length = _SlotsCheck.Length;
                for (int j = 0; j < length; j++)
                    _SlotsCheck[j].enabled = false;

                _SlotsCheck[i].enabled = true;
            }
        }
    }
    /*-------------------------------------------------------*/
    void ImageSave()
    {
        if (index_SelectedSlot == -1)
            return;

        StopCoroutine("Coroutine_ImageSave");
        StartCoroutine("Coroutine_ImageSave");
    }
    /// <summary>
    /// Shows the loading overlay with child 2 visible instead of child 1. It copies Image_Picture's
    /// current framing into the selected slot's cache and PlayerPrefs, then updates the slot photo.
    /// Next it writes or deletes the slot's PNG, and finally has the background manager refresh the
    /// player skin.
    /// </summary>
    IEnumerator Coroutine_ImageSave()
    {
        Prefab_Loading.SetActive(true);
        Prefab_Loading.transform.GetChild(1).gameObject.SetActive(false);
        Prefab_Loading.transform.GetChild(2).gameObject.SetActive(true);
        Background_Loading.SetActive(true);

        // Waiting one frame lets the overlay render before the PNG encode and the file write.
        yield return null;

        SavedImage_xPosi[index_SelectedSlot] = Image_Picture.rectTransform.localPosition.x;
        PlayerPrefs.SetFloat(Key_xPosi[index_SelectedSlot], SavedImage_xPosi[index_SelectedSlot]);
        SavedImage_yPosi[index_SelectedSlot] = Image_Picture.rectTransform.localPosition.y;
        PlayerPrefs.SetFloat(Key_yPosi[index_SelectedSlot], SavedImage_yPosi[index_SelectedSlot]);
        // localEulerAngles.z reads back in the 0 to 360 range, so one clockwise turn of -90 is
        // stored as 270.
        SavedImage_zRota[index_SelectedSlot] = Image_Picture.rectTransform.localEulerAngles.z;
        PlayerPrefs.SetFloat(Key_zRota[index_SelectedSlot], SavedImage_zRota[index_SelectedSlot]);
        // Only x is stored; SetSlotImage applies it to both x and y.
        SavedImage_Scale[index_SelectedSlot] = Image_Picture.rectTransform.localScale.x;
        PlayerPrefs.SetFloat(Key_Scale[index_SelectedSlot], SavedImage_Scale[index_SelectedSlot]);

        Image Image_save = null;
        if (index_SelectedSlot == 0)
            Image_save = _Photo_0;
        else Image_save = _Photo_1;

        SetSlotImage(Image_save, Image_Picture.sprite.texture, index_SelectedSlot);

        string path = Application.persistentDataPath + "/Texture_CustomPicture" + index_SelectedSlot;

        // OnEnable cleared the colour, so it is still clear only if no photo was picked this
        // session. In that case the slot photo is hidden and its file deleted, and the next
        // _Setting leaves the slot empty.
        if (Image_Picture.color != Color.clear)
        {
            File.WriteAllBytes(path, Image_Picture.sprite.texture.EncodeToPNG());
        }
        else
        {
            Image_save.color = Color.clear;

            if (File.Exists(path))
                File.Delete(path);
        }

        Prefab_Loading.SetActive(false);
        Background_Loading.SetActive(false);

        Resources.UnloadUnusedAssets();
        _Singleton<_Main_Manager_2_Background>._Instance.SetSkin_Player();
    }

    /// <summary>
    /// Offsets the pivot from the centre by the picture's position divided by its size, applies the
    /// turn, then restores the centre pivot. For example, local position (100, 0) on a 400-wide
    /// picture gives a pivot x of -100/400 + 0.5 = 0.25.
    /// </summary>
    void ImageRotate(float angle)
    {
        Vector2 Move = -Image_Picture.rectTransform.localPosition;
        Image_Picture.rectTransform.pivot = new Vector2(Move.x / Image_Picture.rectTransform.rect.width,
                                  Move.y / Image_Picture.rectTransform.rect.height) + Vector2.one * 0.5f;
        // Adds the angle to the current z, so repeated presses accumulate quarter turns.
        Image_Picture.rectTransform.localRotation = Quaternion.Euler(Image_Picture.rectTransform.localEulerAngles + Vector3.forward * angle);

        Image_Picture.rectTransform.pivot = Vector2.one * 0.5f;
    }

    /// <summary>
    /// Runs after Update, so this frame's rotations and loads are clamped before rendering.
    /// Position is clamped first, then the size is grown.
    /// </summary>
    void LateUpdate()
    {
        Picture_SetPosition();
        Picture_Resize();
    }
    /// <summary>
    /// Keeps the mask from showing past the picture's edge. Half the overhang is (picture size -
    /// mask size) / 2, and a centre offset beyond it is pushed back. Example: picture 600 wide,
    /// mask 400, half overhang 100; an offset of 130 moves it back by 30. An axis where the picture
    /// is smaller than the mask is left unclamped.
    /// </summary>
    void Picture_SetPosition()
    {
        Vector2 Distance = Image_Picture.transform.position - Mask_Picture.position;

        // Both axes are scaled by the x component of lossyScale.
        Vector2 Mask = Mask_Picture.lossyScale.x * Mask_Picture.rect.size;

        float rota = Mathf.Abs(Mathf.Round(Image_Picture.transform.localEulerAngles.z));
        Vector2 rect = Image_Picture.transform.lossyScale.x * Image_Picture.rectTransform.rect.size;
        // The angle read back is rounded to whole degrees, so it matches the quarter turns that
        // ImageRotate makes. At those angles width and height are swapped.
        if (rota == 90 || rota == 270)
        {
            rect = Image_Picture.transform.lossyScale.x *
                new Vector2(Image_Picture.rectTransform.rect.height, Image_Picture.rectTransform.rect.width);
        }

        Vector2 halfOverhang = (rect - Mask) / 2;
        if (halfOverhang.x >= 0)
        {
            if (Distance.x > halfOverhang.x)
                Image_Picture.transform.position -= new Vector3(Distance.x - halfOverhang.x, 0, 0);
            else if (Distance.x < -halfOverhang.x)
                Image_Picture.transform.position -= new Vector3(Distance.x + halfOverhang.x, 0, 0);
        }

        if (halfOverhang.y >= 0)
        {
            if (Distance.y > halfOverhang.y)
                Image_Picture.transform.position -= new Vector3(0, Distance.y - halfOverhang.y, 0);
            else if (Distance.y < -halfOverhang.y)
                Image_Picture.transform.position -= new Vector3(0, Distance.y + halfOverhang.y, 0);
        }
    }
    /// <summary>
    /// Grows the picture until it covers the mask on both axes, with width and height swapped at
    /// quarter turns. Example: width 300 against mask 400 scales by 4/3. Height is multiplied by
    /// the same factor before its own check, so a second scale-up happens only if height still
    /// falls short. Equal sizes multiply by 1.
    /// </summary>
    void Picture_Resize()
    {
        float maskWidth = Mask_Picture.lossyScale.x * Mask_Picture.rect.width;
        float widthCheck = Image_Picture.transform.lossyScale.x * Image_Picture.rectTransform.rect.width;

        float maskHeight = Mask_Picture.lossyScale.y * Mask_Picture.rect.height;
        float heightCheck = Image_Picture.transform.lossyScale.y * Image_Picture.rectTransform.rect.height;

        float rota = Mathf.Abs(Mathf.Round(Image_Picture.transform.localEulerAngles.z));
        if (rota == 90 || rota == 270)
        {
            widthCheck = heightCheck;
            heightCheck = Image_Picture.transform.lossyScale.x * Image_Picture.rectTransform.rect.width;
        }

        if (widthCheck <= maskWidth)
        {
            float value = maskWidth / widthCheck;
            Image_Picture.transform.localScale *= value;

            heightCheck *= value;
        }
        if (heightCheck <= maskHeight)
        {
            float value = maskHeight / heightCheck;
            Image_Picture.transform.localScale *= value;
        }
    }
    /*-------------------------------------------------------*/
    IEnumerator Coroutine_ImageLoad()
    {
        // Shows the overlay with child 1 visible, the reverse of saving. The one-frame wait lets
        // it render before the picker opens.
        Prefab_Loading.SetActive(true);
        Prefab_Loading.transform.GetChild(1).gameObject.SetActive(true);
        Prefab_Loading.transform.GetChild(2).gameObject.SetActive(false);
        Background_Loading.SetActive(true);

        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        yield return null;

        Asset_PressButton_Load();
    }
    /// <summary>
    /// Runs after a picked image is set. It shrinks the picture so neither side exceeds the mask,
    /// and the next Picture_Resize grows it back until it covers. Example: 2000x1000 in a 400x400
    /// mask becomes 400x200 here, then 800x400 after Picture_Resize, so the shorter side fits
    /// exactly.
    /// </summary>
    void ImageLoad()
    {
        Prefab_Loading.SetActive(false);
        Background_Loading.SetActive(false);
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        float maskWidth = Mask_Picture.lossyScale.x * Mask_Picture.rect.width;
        float widthCheck = Image_Picture.transform.lossyScale.x * Image_Picture.rectTransform.rect.width;

        float maskHeight = Mask_Picture.lossyScale.y * Mask_Picture.rect.height;
        float heightCheck = Image_Picture.transform.lossyScale.y * Image_Picture.rectTransform.rect.height;

        if (widthCheck > maskWidth)
        {
            float value = maskWidth / widthCheck;
            Image_Picture.transform.localScale *= value;

            heightCheck *= value;
        }
        if (heightCheck > maskHeight)
        {
            float value = maskHeight / heightCheck;
            Image_Picture.transform.localScale *= value;
        }
    }

    /// <summary>
    /// Copies the local position, rotation and scale of slot button index onto the given transform.
    /// </summary>
    public void _SetTransform(int index, Transform tr)
    {
        tr.localPosition = _Slots[index].transform.localPosition;
        tr.localRotation = _Slots[index].transform.localRotation;
        tr.localScale = _Slots[index].transform.localScale;
    }

    public void Asset_Awake()
    {
        // On success the picked file is loaded over frames. On failure only the loading overlay is
        // hidden.
        Asset_ImagePicker.Completed += delegate (string path) {
            StartCoroutine(Asset_LoadImage(path));
        };

        Asset_ImagePicker.Failed += delegate (string message) {
            Prefab_Loading.SetActive(false);
            Background_Loading.SetActive(false);
        };
    }
    public void Asset_PressButton_Load()
    {
        Asset_ImagePicker.Show("Select Image", "unimgpicker", 1024);
    }
    IEnumerator Asset_LoadImage(string path)
    {
        var url = "file://" + path;
        var www = new WWW(url);
        yield return www;
        var texture = www.texture;
        if (texture == null)
        {
            yield break;
        }

        Image_Picture.sprite = Sprite.Create(
        texture,
        new Rect(0, 0, texture.width, texture.height),
        Vector2.one * 0.5f,
        100.0f);

        Image_Picture.SetNativeSize();
        Image_Picture.color = Color.white;

        // Starts the new picture upright. Picture_SetPosition and Picture_Resize swap width and
        // height based on this angle.
        Image_Picture.rectTransform.localRotation = Quaternion.identity;

        ImageLoad();
    }
}
