/*
 * A tip panel, hidden at start, that one button opens and either the background or the exit button
 * closes.
 */
using UnityEngine;

public class _Option_Tutorial : MonoBehaviour
{
    [SerializeField] private _Button Button_Open;

    [SerializeField] private GameObject Tip;

    [SerializeField] private _Button Background;

    [SerializeField] private _Button Tip_Exit;

    private void Awake()
    {
        Tip.SetActive(false);
    }

    private void Update()
    {
        if (Button_Open._CheckTouch())
        {
            Tip.SetActive(true);
        }

        // Closing is checked after opening, so an open and a close in the same frame leave the tip
        // hidden.
        if (Background._CheckTouch() || Tip_Exit._CheckTouch())
        {
            Tip.SetActive(false);
        }
    }
}
