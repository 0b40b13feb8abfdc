/*
 * Gameplay HUD that shows one heart per hit point and the juice count, and opens the pause panel.
 * Start builds all the hearts once, then the two Update methods refresh the display from
 * GameManager state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class GamePanel : BasePanel
{
    Transform heartBox;
    GameObject heart;
    List<GameObject> heartList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        heartBox = transform.Find("HeartBox");
        heart = Resources.Load<GameObject>("Prefabs/Heart");

        // Gives GameManager a reference to this panel.
        MonoSingleton<GameManager>.GetInstance().gamePanel = this; 
        // One heart is created for each point of maxHP, and the list is never resized afterwards.
        for (int i = 0; i < MonoSingleton<MainManager>.GetInstance().maxHP; i++)
        {
            heartList.Add( Instantiate<GameObject>(heart, heartBox));
        }

        GetControl<Button>("btn_pause").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<PausePanel>("PausePanel",E_UI_Layer.Top); 
        });
        UpdateHeartUI();
        UpdateJuiceNumUI();
    }
    public override void ShowMe()
    {
        base.ShowMe();
        
    }
    public override void HideMe()
    {
        base.HideMe();
    }
    /// <summary>
    /// Hides every heart, then shows the first currentHP of them. With 5 hearts and currentHP 3,
    /// hearts 0 to 2 are shown and 3 to 4 are hidden. currentHP must not exceed the number of
    /// hearts, or heartList[i] throws.
    /// </summary>
    public void UpdateHeartUI()
    {
        foreach (var item in heartList)
        {
            item.SetActive(false);
        }
        for (int i = 0; i < MonoSingleton<GameManager>.GetInstance().player.currentHP; i++)
        {
            heartList[i].SetActive(true);
        }
    }
    public void UpdateJuiceNumUI()
    {
        GetControl<Text>("txt_JuiceNum").text = MonoSingleton<GameManager>.GetInstance().juiceNum.ToString();
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
