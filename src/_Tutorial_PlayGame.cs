/*
 * Runs a two-page tutorial overlay. On enable it raises the Number_Tutorial count up to 2, shows
 * the drag-hand page, hides the tip page and shows only the tip matching the user's language. The
 * first press on Button_checkStart stops the hand animation and switches to the tip page; the
 * second hides the overlay and sets Time.timeScale back to 1. While the drag-hand page is up,
 * Update keeps a coroutine running that moves the hand back and forth with a random wobble in
 * unscaled time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _Tutorial_PlayGame : MonoBehaviour
{
    public _Button Button_checkStart;
    public Image DragHand;

    private IEnumerator Coroutine;
    public Vector2 DragHand_Position_Start = new Vector2(-300, -100);
    public Vector2 DragHand_Position_End = new Vector2(300, -100);
    public float DragHand_Time_move = 1f;
    public float DragHand_Time_Disapper = 0.5f;
    public float DragHand_Time_Restart = 0.5f;
    public float DragHand_moveSpeed = 5f;
    [SerializeField]
    private GameObject Tutorial_DragHand;
    [SerializeField]
    private GameObject Tutorial_Tip;
    [SerializeField]
    private GameObject[] Tip_Language;

    private void OnEnable()
    {
        int tutorialCount = PlayerPrefs.GetInt("Number_Tutorial", 0);
        // The count stops at 2; other code opens the overlay only while it is below 2, so it
        // appears at most twice.
        if (tutorialCount < 2) PlayerPrefs.SetInt("Number_Tutorial", tutorialCount + 1);
        Tutorial_DragHand.SetActive(true);
        Tutorial_Tip.SetActive(false);
        int count = Tip_Language.Length;
        for (int j = 0; j < count; j++)
        {
            Tip_Language[j].SetActive(false);
        }

        // Tip_Language needs at least five entries: 0 Korean, 1 English, 2 Simplified Chinese, 3
        // Traditional Chinese, 4 Japanese; other languages show no tip.
        switch (_Data._Instance.UserLanguage)
        {
            case SystemLanguage.Korean: Tip_Language[0].SetActive(true); break;
            case SystemLanguage.English: Tip_Language[1].SetActive(true); break;
            case SystemLanguage.ChineseSimplified: Tip_Language[2].SetActive(true); break;
            case SystemLanguage.ChineseTraditional: Tip_Language[3].SetActive(true); break;
            case SystemLanguage.Japanese: Tip_Language[4].SetActive(true); break;
        }
    }
    void Update()
    {
        if (Button_checkStart._CheckTouch())
        {
            // Being on the drag-hand page means this press is the first; otherwise it closes the
            // overlay.
            if (Tutorial_DragHand.activeSelf)
            {
                Tutorial_DragHand.SetActive(false);
                if (this.Coroutine != null)
                {
                    this.StopCoroutine(this.Coroutine);
                    this.Coroutine = null;
                }
                Tutorial_Tip.SetActive(true);
            }
            else
            {
                Tutorial_Tip.SetActive(false);
                Time.timeScale = 1f;
                this.gameObject.SetActive(false);
            }

            return;
        }

        // The hand loop starts again only while the drag-hand page is shown and no loop is
        // running.
        if (this.Coroutine != null) return;
        if (!Tutorial_DragHand.activeSelf) return;

        Coroutine = Coroutine_DragHand();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutine_DragHand()
    {
        DragHand.transform.localPosition = DragHand_Position_Start;
        DragHand.color = Color.white;
        Transform TRF_DragHand = DragHand.transform;
        while (true)
        {
            // Unscaled time, since game time stays frozen while the tutorial is open.
            float dt = Time.unscaledDeltaTime;
            float zRota = 0;
            Vector3 HandToDest = (Vector3)DragHand_Position_End - TRF_DragHand.localPosition;

            // A leg ends once one more step would cover the remaining distance, so the hand stops
            // within one step of the end.
            while (this.DragHand_moveSpeed * dt <= HandToDest.magnitude)
            {
                yield return null;
                dt = Time.unscaledDeltaTime;

                // The heading offset takes a random walk clamped to ±45 degrees; since that stays
                // under 90, every step still brings the hand closer to its target.
                zRota += Random.Range(-5f, +5f);
                if (zRota >= 45f) zRota = 45f;
                else if (zRota <= -45f) zRota = -45f;
                HandToDest = Quaternion.Euler(0, 0, zRota) *((Vector3)DragHand_Position_End - TRF_DragHand.localPosition);

                TRF_DragHand.localPosition += HandToDest.normalized * this.DragHand_moveSpeed * dt;
            }

            // The return leg begins with the tilt and dt left over from the outward leg.
            HandToDest = (Vector3)DragHand_Position_Start - TRF_DragHand.localPosition;
            while (this.DragHand_moveSpeed * dt <= HandToDest.magnitude)
            {
                yield return null;
                dt = Time.unscaledDeltaTime;

                zRota += Random.Range(-5f, +5f);
                if (zRota >= 45f) zRota = 45f;
                else if (zRota <= -45f) zRota = -45f;
                HandToDest = Quaternion.Euler(0, 0, zRota) * ((Vector3)DragHand_Position_Start - TRF_DragHand.localPosition);

                TRF_DragHand.localPosition += HandToDest.normalized * this.DragHand_moveSpeed * dt;
            }
        }
    }
}
