/*
 * Makes an Image pulse by changing only its alpha. Over Time_Blink seconds the alpha falls from
 * its starting value to about 0. Over the next Time_Blink it rises back, capped at the original
 * color, and then the cycle repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Blink : MonoBehaviour
{
    [SerializeField] Image Image_Color;

    Color Color_Ori = Color.clear;
    float a_Ori;

    Color Color_Speed = Color.clear;

    float Time_Blink = 1f;
    float Timer = 0;

    void Awake()
    {
        Color_Ori = Image_Color.color;
        a_Ori = Color_Ori.a;

        Color_Speed = new Color(0f, 0f, 0f, a_Ori / Time_Blink);
    }

    void Update()
    {
        // Unscaled time keeps the blink running while Time.timeScale is 0. Example: a starting
        // alpha of 0.8 and Time_Blink of 1 give a fade speed of 0.8 per second.
        Timer += Time.unscaledDeltaTime;

        if(Timer < Time_Blink)
        {
            Image_Color.color -= Color_Speed * Time.unscaledDeltaTime;
        }
        else if(Timer < Time_Blink * 2)
        {
            Image_Color.color += Color_Speed * Time.unscaledDeltaTime;

            if (Image_Color.color.a > a_Ori)
            {
                Image_Color.color = Color_Ori;
            }
        }
        else
        {
            Timer = 0f;
        }
    }
}
