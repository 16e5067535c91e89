/*
 * Each time the popup is enabled it grows from near zero to full scale over 0.2 s of unscaled
 * time. Escape or the exit button hides the parent object; the review button logs an event, stores
 * a flag, opens the store page and then closes.
 */
using System.Collections;
using UnityEngine;

public class _Popup_Size_Control : MonoBehaviour
{
    private float Time_Show = 0.2f;
    Vector3 Scale_0 = new Vector3(0.01f, 0.01f, 1);
    Vector3 Scale_1 = Vector3.one;

    void OnEnable()
    {
        // Starting tiny lets the coroutine grow it back on every reopen.
        this.transform.localScale = Scale_0;
        this.StartCoroutine(this.Coroutine_MenuOpen());
    }
    void OnDisable()
    {
        this.StopAllCoroutines();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this._Button_Exit();
        }
    }

    public void _Button_Exit()
    {
        // Hides the parent, so the whole popup group closes, not only this panel.
        this.transform.parent.gameObject.SetActive(false);
    }
    public void _Button_Review()
    {
        _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Rating Popup", "rate popup tap");
        PlayerPrefs.SetInt("Once_Review", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dodgearrows");
        this._Button_Exit();
    }

    IEnumerator Coroutine_MenuOpen()
    {
        // (1 - 0.01) / 0.2 gives 4.95 scale per second on x and y, while z stays 1.
        Vector3 Speed = (Scale_1 - Scale_0) / Time_Show;
        float timer = 0f;
        while (timer < Time_Show)
        {
            yield return null;
            // Unscaled time lets the popup open while the game is paused.
            timer += Time.unscaledDeltaTime;
            this.transform.localScale += Speed * Time.unscaledDeltaTime;
        }
        this.transform.localScale = Scale_1;
    }
}
