/*
 * Title menu that wires each button to load the game scene, open a panel, quit or open a web page.
 * Start first hides the gameplay panels that may remain from a previous run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        // Gameplay panels are hidden here so the title screen does not show the HUD or joystick on
        // top of it.
        UIManager.GetInstance().HidePanel("JoyStickPanel");
        UIManager.GetInstance().HidePanel("GamePanel");
        //开始面板
        GetControl<Button>("btn_Start").onClick.AddListener(()=> {
            // The scene load finishes after this frame, so the hide call below still runs.
            SceneManager.LoadScene("GameScene");
            UIManager.GetInstance().HidePanel("MainPanel");
        });
        //排行榜面板
        GetControl<Button>("btn_Rank").onClick.AddListener(() => {
            // The rank and setting panels open on the Top layer, while the shop opens on Mid.
            UIManager.GetInstance().ShowPanel<RankPanel>("RankPanel",E_UI_Layer.Top);
        });
        //设置面板
        GetControl<Button>("btn_Setting").onClick.AddListener(() => {
            UIManager.GetInstance().ShowPanel<SettingPanel>("SettingPanel",E_UI_Layer.Top);
        });
        //退出游戏
        GetControl<Button>("btn_Quit").onClick.AddListener(() => {
            // Has no effect when running inside the Unity editor.
            Application.Quit();
        });
        //前往主页
        GetControl<Button>("btn_Go").onClick.AddListener(() => {
            // Opens the address in the system's default browser.
            Application.OpenURL("https://space.example/channel");
        });
        //购买商店
        GetControl<Button>("btn_Buy").onClick.AddListener(() => {
            UIManager.GetInstance().ShowPanel<BuyPanel>("BuyPanel",E_UI_Layer.Mid);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
       
        
    }
    public override void HideMe()
    {
        base.HideMe();
    }
}
