/*
 * Game-over screen that freezes time while it is shown and fills its labels with the final juice
 * count and elapsed time. Its buttons can open the save panel, return to the main scene, or reload
 * the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(() =>
        {
            // The save panel goes on the System layer, above this panel.
            UIManager.GetInstance().ShowPanel<SavePanel>("SavePanel",E_UI_Layer.System);
        });
        GetControl<Button>("btn_Quit").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            SceneManager.LoadScene("MainScene");
        });
        // The current scene is reloaded by its build index, and the HUD, this panel and the
        // joystick are hidden first.
        GetControl<Button>("btn_ReStart").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
        GetControl<Text>("txt_JiuceNum").text = MonoSingleton<GameManager>.GetInstance().juiceNum.ToString();
        // gameTime is cut down to whole seconds, so 73.9 is shown as 73.
        GetControl<Text>("txt_Time").text = ((int)MonoSingleton<GameManager>.GetInstance().gameTime).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // A timeScale of 0 stops time-scaled motion and physics while the panel is up.
        Time.timeScale = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        // Restores normal speed after the freeze set in ShowMe.
        Time.timeScale = 1;
    }
}
