/*
 * Runs a pickup that hides itself after five seconds unless touched. Contact with a collider whose
 * parent is tagged Player runs Item_Effect, which subclasses can override. Disabling resets
 * lifetime, position and the trigger flag for reuse, and clears the item manager's _Item_Remain
 * flag.
 */
using UnityEngine;

public class _Game_Item_0_Data : MonoBehaviour {
    bool isTriggered = false;
    private float LifeTime = 5;

    void Update() {
        Update_Check_IsStay();
    }
    protected virtual bool Update_Check_IsStay() {
        if (isTriggered == true) {
            return true;
        }
        LifeTime -= Time.deltaTime;
        if(LifeTime <= 0) {
            gameObject.SetActive(false);
        }

        return false;
    }
    private void OnTriggerStay2D(Collider2D coll) {
        if (isTriggered == true)  return;

        if (!coll.transform.parent.CompareTag("Player")) return;

        isTriggered = true;

        Item_Effect();

    }
    protected virtual void Item_Effect() {
        gameObject.SetActive(false);
    }

    private void OnDisable() {
        _Singleton<_Game_Manager_3_Item>._Instance._Item_Remain = false;
        transform.localPosition = Vector3.zero;
        LifeTime = 5;
        isTriggered = false;
    }
}
