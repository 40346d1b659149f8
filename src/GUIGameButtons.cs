/*
 * Game-screen button handlers: retry and stage select play a confirm sound, fade out, then load
 * the current or the stage select scene; resume toggles pause.
 */
using UnityEngine;

public class GUIGameButtons : MonoBehaviour
{
    public void OnPressedRetry()
    {
        AudioManager.Instance.PlaySfx("UIConfirm", -1f, 1f);
        GUIGame.Instance.FadeOut(() => {
            SceneManager.Instance.LoadScene(Application.loadedLevelName);
        });
    }

    public void OnPressedStageSelect()
    {
        AudioManager.Instance.PlaySfx("UIConfirm", -1f, 1f);
        GUIGame.Instance.FadeOut(() => {
            SceneManager.Instance.LoadScene("StageSelectScene");
        });
    }

    public void OnPressedResume()
    {
        GameManager.Instance.TogglePause();
    }
}
