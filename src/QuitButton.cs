/*
 * Button hook that calls SceneHandler.RestartLevel.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
    public void Restart()
    {
        SceneHandler.RestartLevel();
    }
}
