using UnityEngine;
using UnityEngine.UI;

public class JoyStickPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        var joystick = transform.Find("Variable Joystick");
        Debug.Log("打开摇杆面板");
        MonoSingleton<GameManager>.GetInstance().player.joy = joystick.GetComponent<VariableJoystick>();
    }
    public override void ShowMe()
    {
        base.ShowMe();
        Debug.Log("打开摇杆面板2");
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
