/*
 * Pause menu that stops time while it is open. From it the player can resume, return to the main
 * scene, or restart the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Quit").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("PausePanel");
            SceneManager.LoadScene("MainScene");
        });
        // Restart also hides the joystick panel, but quit does not.
        GetControl<Button>("btn_ReStart").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("PausePanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
        GetControl<Button>("btn_Close").onClick.AddListener(()=> {
            // Closing the panel runs it through HideMe, which sets timeScale back to 1 and resumes
            // play.
            UIManager.GetInstance().HidePanel("PausePanel");
        });
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Stops time-scaled updates while the game is paused.
        Time.timeScale = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
