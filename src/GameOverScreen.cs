/*
 * Single access point that shows the game-over screen for the current mode after a short delay:
 * half a second for endless, and one second for level and hard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverScreen : SingletonBehaviour<GameOverScreen> {

    public GameOverEndlessScreen m_endlessGameOver;
    public GameOverLevelScreen m_levelGameOver;
    public GameOverLevelHardScreen m_levelHardGameOver;

    public void ShowInfinite()
    {
        StartCoroutine(WaitAndShowEndless());
    }

    public void ShowLevel()
    {
        StartCoroutine(WaitAndShowLevel());
    }

    public void ShowLevelHard()
    {
        StartCoroutine(WaitAndShowLevelHard());
    }

    IEnumerator WaitAndShowEndless()
    {
        yield return new WaitForSeconds(0.5f);
        
        // Activated before the call because a coroutine cannot start on an inactive GameObject,
        // and ShowGameOverScreen starts one.
        m_endlessGameOver.gameObject.SetActive(true);
        m_endlessGameOver.ShowGameOverScreen();
    }

    IEnumerator WaitAndShowLevel()
    {
        yield return new WaitForSeconds(1f);
        
        m_levelGameOver.gameObject.SetActive(true);
        m_levelGameOver.ShowGameOverScreen();
    }

    IEnumerator WaitAndShowLevelHard()
    {
        yield return new WaitForSeconds(1f);

        m_levelHardGameOver.gameObject.SetActive(true);
        m_levelHardGameOver.ShowGameOverScreen();
    }
}
