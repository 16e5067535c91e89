/*
 * Lays the children in a row from (-720, -510), 35 units apart, so child 4 sits at x -580.
 */
using UnityEngine;

public class _Tutorial_Dotted_Line : MonoBehaviour
{
    private void Awake()
    {
        Vector3 posi0 = new Vector3(-720, -510, 0);
        int ObjectCount = this.transform.childCount;
        for (int nObj = 0; nObj < ObjectCount; nObj++)
        {
            this.transform.GetChild(nObj).localPosition = posi0 + Vector3.right * 35 * nObj;
        }
    }
}
