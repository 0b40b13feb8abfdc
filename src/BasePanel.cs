/*
 * Base of every panel. Awake collects the controls below it, so GetControl finds them by object
 * name even before Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class BasePanel : MonoBehaviour
{
    UIBehaviour[] controls;

    protected virtual void Awake()
    {
        controls = GetComponentsInChildren<UIBehaviour>(true);
    }

    protected T GetControl<T>(string controlName) where T : UIBehaviour
    {
        return controls.OfType<T>().FirstOrDefault(control => control.name == controlName);
    }

    public virtual void ShowMe()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideMe()
    {
        gameObject.SetActive(false);
    }
}
