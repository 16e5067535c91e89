/*
 * Runs the startup screen. On the first launch it plays a one-time intro of four images and then
 * shows a loading bar while the main scene loads in the background. On later launches it goes
 * straight to loading. The "Event_IntroScene" PlayerPrefs key records that the intro has been
 * shown. Scene activation is held back until the bar is completely full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _Init_4_Event_IntroScene : MonoBehaviour
{
    public Image Image_Intro_1_Top;
    public Image Image_Intro_2_Middle;
    public Image Image_Intro_3_Bottom;
    public Image Image_Intro_4_End;

    [SerializeField] Image progressBar;
    [SerializeField] Image Outer;
    [SerializeField] Image arrow;
    public Image Text_Loading;
    [SerializeField] GameObject Base_End;

    public Sprite Sprite_1;
    public Sprite Sprite_2;

    string nextScene = "_2_Main";

    // Use this for initialization
    void Start()
    {
        // All four intro images start fully transparent in both paths, so none of them shows
        // during a direct load.
        Image_Intro_1_Top.color = new Color(1f, 1f, 1f, 0f);
        Image_Intro_2_Middle.color = new Color(1f, 1f, 1f, 0f);
        Image_Intro_3_Bottom.color = new Color(1f, 1f, 1f, 0f);
        Image_Intro_4_End.color = new Color(1f, 1f, 1f, 0f);

        if (PlayerPrefs.HasKey("Event_IntroScene"))
        {
            Text_Loading.enabled = true;
            StartCoroutine(LoadScene());
        }
        else
        {
            // The key is written before the intro plays, so the intro is skipped on later launches
            // even if this one is cut short.
            PlayerPrefs.SetInt("Event_IntroScene", 0);
            StopCoroutine("Coroutine_Event_IntroScene");
            // The coroutine is started by name so the StopCoroutine call with the same string can
            // match it.
            StartCoroutine("Coroutine_Event_IntroScene");
        }
    }

    IEnumerator Coroutine_Event_IntroScene()
    {
        // Each fade changes alpha by 1 per second of scaled time, so it lasts about one second;
        // the whole intro takes roughly nine seconds.
        while(Image_Intro_1_Top.color.a < 1f)
        {
            yield return null;

            Image_Intro_1_Top.color += new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        // The exact end color is set whatever size the last frame's step was.
        Image_Intro_1_Top.color = Color.white;

        yield return new WaitForSeconds(0.5f);

        while(Image_Intro_2_Middle.color.a < 1f)
        {
            yield return null;

            Image_Intro_2_Middle.color += new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        Image_Intro_2_Middle.color = Color.white;

        yield return new WaitForSeconds(0.5f);

        while(Image_Intro_3_Bottom.color.a < 1f)
        {
            yield return null;

            Image_Intro_3_Bottom.color += new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        Image_Intro_3_Bottom.color = Color.white;

        yield return new WaitForSeconds(0.5f);

        // Only the top image's alpha is tested; all three reached 1 before this, so they fade out
        // together.
        while (Image_Intro_1_Top.color.a > 0f)
        {
            yield return null;

            Image_Intro_1_Top.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
            Image_Intro_2_Middle.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
            Image_Intro_3_Bottom.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        Image_Intro_1_Top.color = Color.clear;
        Image_Intro_2_Middle.color = Color.clear;
        Image_Intro_3_Bottom.color = Color.clear;

        yield return new WaitForSeconds(0.5f);

        while(Image_Intro_4_End.color.a < 1f)
        {
            yield return null;

            Image_Intro_4_End.color += new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        Image_Intro_4_End.color = Color.white;

        yield return new WaitForSeconds(1f);

        while(Image_Intro_4_End.color.a > 0)
        {
            yield return null;

            Image_Intro_4_End.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
        }
        Image_Intro_4_End.color = Color.clear;

        Text_Loading.enabled = true;
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        arrow.transform.position = Base_End.transform.position;
        yield return null;

        progressBar.transform.parent.gameObject.SetActive(true);
        Outer.gameObject.SetActive(true);

        arrow.gameObject.SetActive(true);

        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        // While activation is held back, progress stops at 0.9 and isDone stays false, so this
        // loop runs until allowSceneActivation is set.
        op.allowSceneActivation = false;

        float timer = 0f;
        float timer_Animation = 0f;

        while (!op.isDone)
        {
            yield return null;

            timer += Time.deltaTime;
            timer_Animation += Time.deltaTime;
            // Every 0.1 s of scaled time the arrow swaps between Sprite_1 and Sprite_2.
            if (timer_Animation >= 0.1f)
            {
                timer_Animation = 0f;

                if(arrow.sprite == Sprite_1)
    {
                    arrow.sprite = Sprite_2;
                }
                else
                {
                    arrow.sprite = Sprite_1;
                }
            }

            if (op.progress >= 0.9f)
            {
                // Mathf.Lerp clamps t to 1, so once timer reaches 1 the scale becomes exactly 1.
                // The equality test below then passes and lets the scene activate.
                progressBar.transform.localScale = new Vector2(Mathf.Lerp(progressBar.transform.localScale.x, 1f, timer), 1f);

                arrow.transform.position = Base_End.transform.position;

                if (progressBar.transform.localScale.x == 1.0f)
                    op.allowSceneActivation = true;
            }
            else
            {
                progressBar.transform.localScale = new Vector2(Mathf.Lerp(progressBar.transform.localScale.x, op.progress, timer), 1f);

                arrow.transform.position = Base_End.transform.position;

                // When the bar catches up with the reported progress, timer resets so the next
                // stretch eases in again from a small t.
                if (progressBar.transform.localScale.x >= op.progress)
                {
                    timer = 0f;
                }
            }
        }
    }
}
