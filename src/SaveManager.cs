/*
 * Keeps the rank board. Datas is saved as JSON under Application.persistentDataPath, so it lasts
 * between runs; LoadDataToRank puts the most juice first, then the longest time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class RankData
{
    public string name;
    public int juiceNum;
    public int gameTime;
}

public class SaveManager : SingletonBase<SaveManager>
{
    public List<RankData> Datas = new List<RankData>();

    /// <summary>
    /// System.Text.Json skips fields by default. RankData has only fields, so without this option
    /// each entry would save as an empty object.
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    static string FilePath => Path.Combine(Application.persistentDataPath, "rank.json");

    public void InitDatas()
    {
        // With no file yet, the board starts empty.
        Datas = File.Exists(FilePath) ? JsonSerializer.Deserialize<List<RankData>>(File.ReadAllText(FilePath), options) : new List<RankData>();
        LoadDataToRank();
    }

    public void SavaNewData(string name, int gameTime, int juiceNum)
    {
        // The entry is appended at the end, so the list is out of rank order until LoadDataToRank
        // runs; each save rewrites the whole list.
        Datas.Add(new RankData { name = name, gameTime = gameTime, juiceNum = juiceNum });
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(Datas, options));
    }

    public void LoadDataToRank()
    {
        // Example: (juice 5, time 30), (5, 40) and (7, 10) sort to (7, 10), (5, 40), (5, 30);
        // entries equal in both keys keep their order.
        Datas = Datas.OrderByDescending(data => data.juiceNum).ThenByDescending(data => data.gameTime).ToList();
    }

    public void DeleteData()
    {
        Datas.Clear();
        // File.Delete does not throw when the file is absent, as long as its folder exists.
        File.Delete(FilePath);
    }
}
