/*
 * Settings dialog whose sliders send music and effect volume to AudioMgr, and which can set one of
 * three window sizes. ShowMe sets the sliders from the stored volumes.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ResolutionType
{
    little,
    mid,
    big
}
public class SettingPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(() => {
            UIManager.GetInstance().HidePanel("SettingPanel");
        });
        GetControl<Slider>("Slider_MusicValue").onValueChanged.AddListener((value) =>
        {
            AudioMgr.GetInstance().ChangeBKValue(value);
        });
        GetControl<Slider>("Slider_ClipValue").onValueChanged.AddListener((value) =>
        {
            AudioMgr.GetInstance().ChangeSoundValue(value);
        });
    }
    
    /// <summary>
    /// Little sets 800x480, mid 1280x720 and big 1920x1080. The false argument keeps the game
    /// windowed. Any other value leaves the resolution unchanged.
    /// </summary>
    public void SetResolution(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.little:
                Screen.SetResolution(800, 480,false);
                break;
            case ResolutionType.mid:
                Screen.SetResolution(1280, 720, false);
                break;
            case ResolutionType.big:
                Screen.SetResolution(1920, 1080, false);
                break;
           
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Setting a slider value to a different number fires its onValueChanged listener, so the
        // same stored volume is passed back to AudioMgr.
        GetControl<Slider>("Slider_MusicValue").value = AudioMgr.GetInstance().bkValue;
        GetControl<Slider>("Slider_ClipValue").value = AudioMgr.GetInstance().soundValue;
    }
}
