/*
 * Makes the Image on the same object blink for as long as that Image is enabled. Update starts a
 * fade coroutine whenever none is running. The coroutine stops when the Image or this component is
 * disabled. Each cycle fades alpha to 0 over Timer_FadeOut, back to 1 over Timer_FadeIn, and then
 * holds for Timer_Stay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _ExcMark_Blink : MonoBehaviour
{
    public float Timer_FadeOut = 0.5f;
    public float Timer_FadeIn = 0.5f;
    public float Timer_Stay = 2f;

    Image Image_ExcMark;
    IEnumerator Coroutine;

    private void Awake()
    {
        Image_ExcMark = this.GetComponent<Image>();
    }

    private void OnDisable()
    {
        if (Coroutine != null)
            StopCoroutine(Coroutine);
        Coroutine = null;
    }

    private void Update()
    {
        if (!Image_ExcMark.enabled)
        {
            if (Coroutine != null)
                StopCoroutine(Coroutine);
            Coroutine = null;
            return;
        }

        // Coroutine is cleared at the end of each cycle, so the next frame starts a new one.
        if (Coroutine != null) return;

        Coroutine = Coroutine_Blink();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutine_Blink()
    {
        Image_ExcMark.color = Color.white;

        float Timer = Timer_FadeOut;

        while (Timer > 0)
        {
            yield return null;

            float tmp_DeltaTime = Time.deltaTime;
            Timer -= tmp_DeltaTime;
            // Color.black is (0,0,0,1), so only alpha changes. Scaled time stops the fade while
            // Time.timeScale is 0.
            Image_ExcMark.color -= Color.black * (tmp_DeltaTime / Timer_FadeOut);
        }

        Image_ExcMark.color = new Color(1f, 1f, 1f, 0f);

        Timer = Timer_FadeIn;

        while (Timer > 0)
        {
            yield return null;

            float tmp_DeltaTime = Time.deltaTime;
            Timer -= tmp_DeltaTime;
            Image_ExcMark.color += Color.black * (tmp_DeltaTime / Timer_FadeIn);
        }

        Image_ExcMark.color = Color.white;

        yield return new WaitForSeconds(Timer_Stay);

        Coroutine = null;
    }
}
