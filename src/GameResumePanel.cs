/*
 * Waiting screen between pause and play. Show freezes time, keeps the callback passed as its data
 * and shows "TAP TO CONTINUE". Hiding the panel, for example with a background tap, resumes play
 * and runs the callback. A countdown coroutine gives a timed resume measured in real time instead.
 */
using Sydelio.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameResumePanel : MonoFrame
{
    [Header("Countdown")]
    [SerializeField]
    private TMP_Text txtCount;

    private Action resumeCallback;
    public override void Show(object arrayData = null, bool animated = false)
    {
        base.Show(arrayData, animated);
        // The data has to be an Action or null; any other type throws InvalidCastException.
        resumeCallback = (Action)arrayData;
        tapGroundToHide = true;
        Time.timeScale = 0f;
        txtCount.fontSize = 30f;
        txtCount.text = "TAP TO CONTINUE";
    }
    
    public override void Hide(bool animated = true)
    {
        // Resume runs only while the panel is active, so hiding a panel that is already hidden
        // does not restart play.
        if (gameObject.activeInHierarchy)
            Resume(resumeCallback);
        base.Hide(false);
    }

    /// <summary>
    /// Sets the game state to Playing, restores the time scale to 1, shows the in-game panel, then
    /// runs the callback if one was given.
    /// </summary>
    private void Resume(Action callback) {
        GameManager.Instance.gameState = GameState.Playing;
        Time.timeScale = 1;
        MenuEndGame.Instance.ShowIngamePanel();
        if(callback != null) {
            callback();
        }
    }
    private IEnumerator PauseWaitResume()
    {
        Time.timeScale = 0.0000001f;
        txtCount.text = $"{(GameConfig.ResumeCountTime * Time.timeScale)}";
        yield return new WaitForSeconds(GameConfig.ResumeCountTime * Time.timeScale);
        Global.Instance.SetGameState(GameState.Playing);
        Time.timeScale = 1f;

    }
    private IEnumerator IEResumeCounter(int resumetime, Action callback)
    {
        // The time scale stays near zero, which keeps the game frozen, so the countdown uses
        // realtimeSinceStartup. With resumetime 3 the text shows "3" in the first second, "2" in
        // the second and "1" in the third, then Resume runs. With a longer time, "1" stays on
        // screen until the end.
        Time.timeScale = 0.0000001f;
        float pauseEndTime = Time.realtimeSinceStartup + resumetime;
        float number3 = Time.realtimeSinceStartup + 1;
        float number2 = Time.realtimeSinceStartup + 2;
        float number1 = Time.realtimeSinceStartup + 3;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            if(Time.realtimeSinceStartup <= number3)
            {
                txtCount.text = "3";
            }
            else if(Time.realtimeSinceStartup <= number2)
            {
                txtCount.text = "2";
            }
            else if(Time.realtimeSinceStartup <= number1)
            {
                txtCount.text = "1";
            }
            yield return null;
        }
        Resume(callback);
    }
}
