/*
 * Opened from OverPanel: btn_Sure saves the round onto the rank board under the typed name.
 */
using UnityEngine.UI;

public class SavePanel : BasePanel
{
    void Start()
    {
        GetControl<Button>("btn_Sure").onClick.AddListener(() =>
        {
            MonoSingleton<GameManager>.GetInstance().SaveRank(GetControl<InputField>("input_Name").text);
            UIManager.GetInstance().HidePanel("SavePanel");
        });
    }
}
