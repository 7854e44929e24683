/*
 * Optional obstacles deactivate themselves on Start with a one-in-two chance, since
 * Random.Range(0, 2) yields 0 or 1.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public bool m_optional = false;
    
    private void Start()
    {
        if (m_optional)
        {
            var r = Random.Range(0, 2);
            if (r == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
