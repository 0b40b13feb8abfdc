/*
 * Runs the play scene. On start it finds the player, boss and dog, copies the speed and max HP
 * held by MainManager onto the player, starts the music and opens the game and joystick panels.
 * Each frame it adds to survival time, and every nextLevelTime seconds it makes the boss throw
 * more suckers and the dog run faster. Player raises juiceNum and calls GameOver here, and
 * SaveRank stores the result.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
public class GameManager : MonoSingleton<GameManager>
{
 
    public int maxHP;
    public int InitHeart;



    public int juiceNum;

    public Player player;
    public Boss boss;
    public Dog dog;

    public float gameTime;

    public float suckerChance;

    public float nextLevelTime;

   float nextLevelTimer;

    public GamePanel gamePanel;

    void Start()
    {
        SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("GMR - FC - 玛丽医生 - BGM");
        //场景中获取相关脚本
         player =  FindObjectOfType< Player>();
         boss = FindObjectOfType<Boss>();
         dog = FindObjectOfType<Dog>();

        if(MonoSingleton<MainManager>.GetInstance())
        {
            Debug.Log(123);
        }
        player.moveSpeed = MonoSingleton<MainManager>.GetInstance().speed;
        player.currentHP = MonoSingleton<MainManager>.GetInstance().maxHP;
        SingletonBase<UIManager>.GetInstance().ShowPanel<GamePanel>("GamePanel", E_UI_Layer.Bot);
        SingletonBase<UIManager>.GetInstance().ShowPanel<JoyStickPanel>("JoyStickPanel", E_UI_Layer.Bot);
    }

    void Update()
    {
        gameTime += Time.deltaTime;
        nextLevelTimer += Time.deltaTime;

        if(nextLevelTimer >= nextLevelTime)
        {
            // Each level adds 5 to the chance, capped at 70, so a start of 20 reaches the cap
            // after 10 levels; the dog's speed keeps rising by 0.3 with no limit.
            boss.suckerChance += 5f;
            dog.moveSpeed += 0.3f;
            if(boss.suckerChance >= 70)
            {
                boss.suckerChance = 70;
            }
            nextLevelTimer = 0;
        }
    }
    //游戏结束的代码
    public void GameOver()
    {
        SingletonBase<UIManager>.GetInstance().ShowPanel<OverPanel>("OverPanel",E_UI_Layer.Top);


    }
  
    /// <summary>
    /// 保存排行榜信息
    /// </summary>
    /// <param name="name"></param>
    public void SaveRank(string name)
    {
        // Time is truncated to whole seconds, so 65.9 s is saved as 65; the rank list is reloaded
        // afterwards.
        SingletonBase<SaveManager>.GetInstance().SavaNewData(name, (int)gameTime,juiceNum);
      
        SingletonBase<SaveManager>.GetInstance().LoadDataToRank();
    }
}
