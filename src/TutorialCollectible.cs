/*
 * Trigger marker that tells TutorialLogic which prompt to show when the player passes. It then
 * removes only this component, so it fires once.
 */
using UnityEngine;

public class TutorialCollectible : MonoBehaviour
{
    public enum Type { TapAnywhere, HitCenter, None };
    public Type m_type;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            FindObjectOfType<TutorialLogic>().WaitForInput(m_type);
            Destroy(this);
        }
    }
}
