/*
 * One star on the level game-over screen. On enable it reads its score limit from LevelData by
 * index, and StarAppear plays the reveal and marks the level completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStar : MonoBehaviour {

    public int m_starIndex;
    public Text m_scoreText;
    public GameObject m_star;
    public ParticleSystem m_particle;
    public AudioClip m_starAppearClip;

    GameOverLevelScreen m_gameOverScreen;

    public int ScoreLimit { get; private set; }

    private void OnEnable()
    {
        m_gameOverScreen = GetComponentInParent<GameOverLevelScreen>();

        // The index must be 1 to 3; any other value leaves ScoreLimit unset, which is 0 by
        // default.
        if (m_starIndex == 1)
        {
            ScoreLimit = LevelData.Instance.StarLimit1;
            m_scoreText.text = LevelData.Instance.StarLimit1.ToString();
        } else if (m_starIndex == 2)
        {
            ScoreLimit = LevelData.Instance.StarLimit2;
            m_scoreText.text = LevelData.Instance.StarLimit2.ToString();
        } else if(m_starIndex == 3)
        {
            ScoreLimit = LevelData.Instance.StarLimit3;
            m_scoreText.text = LevelData.Instance.StarLimit3.ToString();
        }
    }

    public void StarAppear()
    {
        CameraFollow.Instance.Shake(0.2f, 0.92f, 2f);
        // Any star appearing counts as completing the level on the parent screen.
        m_gameOverScreen.LevelCompleted = true;
        m_star.SetActive(true);
        m_particle.Play();
        AudioManager.Instance.PlaySFX(m_starAppearClip);
    }
}
