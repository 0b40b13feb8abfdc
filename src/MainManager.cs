/*
 * Menu-scene manager: it opens the main panel, initialises saved data and holds the speed and max
 * HP that GameManager copies to the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManager : MonoSingleton<MainManager>
{
  
    public float speed;
    public bool isBuyed;

    public int maxHP;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        SingletonBase<UIManager>.GetInstance().ShowPanel<MainPanel>("MainPanel", E_UI_Layer.Bot);
        SingletonBase<SaveManager>.GetInstance().InitDatas();
    }
  
}
