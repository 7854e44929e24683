/*
 * Reads input each frame. A left click raises OnTap and then asks GameManager to check
 * collectibles, but only while tapping is allowed and the state is GameOn. The R key restarts the
 * level in any state.
 */
using System;
using UnityEngine;

public class UserControl : MonoBehaviour
{
    public static Action OnTap;
    
    public void SetCanTap(bool canTap)
    {
        m_canTap = canTap;
    }

    private bool m_canTap = true;
    
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && m_canTap && GameManager.Instance.State == GameState.GameOn)
        {
            if (OnTap != null)
                OnTap();
            
            GameManager.Instance.CheckCollectibles();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneHandler.RestartLevel();
        }
    }
}
