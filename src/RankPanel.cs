/*
 * Leaderboard that creates one row per saved record under the control_Rank container. The clear
 * button erases the saved data and removes those rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    Transform control_Rank;
    public GameObject rankGrid;
    // Start is called before the first frame update
    void Start()
    {
        // Loads the row prefab, so the public field's Inspector value is replaced at run time.
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = transform.Find("Rank").Find("control_Rank");
        GetControl<Button>("btn_Back").onClick.AddListener(()=> {
            UIManager.GetInstance().HidePanel("RankPanel");
        });
        GetControl<Button>("btn_Clear").onClick.AddListener(()=> {
            SaveManager.GetInstance().DeleteData();
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // while this loop runs.
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);
            }
        });

       

        UpdateRankDatas();
    }
    /// <summary>
    /// Adds one row per entry in Datas and fills in name, juice score and time. Rows already there
    /// are not removed first.
    /// </summary>
    public void UpdateRankDatas()
    {
        for (int i = 0; i < SaveManager.GetInstance().Datas.Count; i++)
        {
             GameObject grid = GameObject.Instantiate<GameObject>(rankGrid, control_Rank);
            grid.transform.Find("Name").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].name;
             grid.transform.Find("Score").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].juiceNum.ToString();
             grid.transform.Find("Time").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].gameTime.ToString();
        }
    }
    public override void ShowMe()
    {
        base.ShowMe();

    }
}
