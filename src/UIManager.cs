/*
 * Opens and closes the panels, under one canvas kept across scenes with a layer object for each
 * E_UI_Layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : SingletonBase<UIManager>
{
    Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    /// <summary>
    /// Made on the first GetInstance; the constructor keeps it across scene loads.
    /// </summary>
    Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;

    public UIManager()
    {
        Object.DontDestroyOnLoad(canvas);
        // The canvas gets one child per E_UI_Layer name, and ShowPanel finds a layer by that name.
        foreach (string layer in System.Enum.GetNames(typeof(E_UI_Layer)))
            new GameObject(layer, typeof(RectTransform)).transform.SetParent(canvas);
    }

    public void ShowPanel<T>(string panelName, E_UI_Layer layer) where T : BasePanel
    {
        // An open panel is reused; otherwise the prefab at "UI/" + panelName is cloned under the
        // layer's object.
        if (!panelDic.TryGetValue(panelName, out BasePanel panel))
        {
            GameObject obj = Object.Instantiate(Resources.Load<GameObject>("UI/" + panelName), canvas.Find(layer.ToString()));
            panel = obj.GetComponent<T>();
            panelDic.Add(panelName, panel);
        }
        panel.ShowMe();
    }

    public void HidePanel(string panelName)
    {
        if (panelDic.TryGetValue(panelName, out BasePanel panel))
        {
            panel.HideMe();
            // Hiding destroys the panel and forgets it, so the next ShowPanel clones a fresh one.
            // A name that is not open is ignored.
            Object.Destroy(panel.gameObject);
            panelDic.Remove(panelName);
        }
    }
}
