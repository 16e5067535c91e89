/*
 * Places the title by language: English hides the subtitle and centres it at x 0, any other
 * language shows it at x -50. The index argument is ignored.
 */
using UnityEngine;

public class _Title : _Image
{
    [SerializeField]
    private GameObject Subtitle;

    private void Awake()
    {
        this._SetImage(1);
    }
    public override void _SetImage(int index)
    {
        if (_Data._Instance.UserLanguage == SystemLanguage.English)
        {
            Subtitle.SetActive(false);
            this.transform.localPosition = new Vector3(0f, -110f, 0f);
        }
        else
        {
            Subtitle.SetActive(true);
            this.transform.localPosition = new Vector3(-50f, -110f, 0f);
        }
    }
}
