/*
 * A round debug button that, on a counted release, freezes time, deletes all PlayerPrefs, saves
 * and quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class _Debug_2_Reset : _Button_CirCle
{
    public override void OnPointerUp(PointerEventData touch)
    {
        base.OnPointerUp(touch);

        if (isTouch)
        {
            StartCoroutine(Coroutine());
        }
    }
    private IEnumerator Coroutine()
    {
        Time.timeScale = 0;

        PlayerPrefs.DeleteAll();

        // Realtime waits still elapse while timeScale is zero.
        yield return new WaitForSecondsRealtime(1);

        PlayerPrefs.Save();

        yield return new WaitForSecondsRealtime(1);

        Application.Quit();
    }
}
