/*
 * Button hook that opens the leaderboard or achievements screen picked by m_type; nothing opens
 * while signed out.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour {

    public enum Type
    {
        Leaderboard,
        Achievements
    }
    public Type m_type;
	
    public void Open()
    {
        if (m_type == Type.Leaderboard)
            GameCenterManager.ShowLeaderboardUI();
        else if (m_type == Type.Achievements)
            GameCenterManager.ShowAchievementsUI();
    }
}
