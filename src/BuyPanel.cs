/*
 * The shop, opened from the main menu on the Mid layer. It sells nothing yet; btn_Close hides it.
 */
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("BuyPanel");
        });
    }
}
