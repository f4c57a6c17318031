/*
 * Turns a Button's click into the C# event ClickButton. Awake subscribes OnClick to the Button on
 * the same object, and OnClick raises the event only when a handler is attached. On an object
 * without a Button, nothing is wired.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮事件：挂在列表项预制的 Button 上，按钮被点击时触发 ClickButton。
/// 处理函数通过 EventSystem.current.currentSelectedGameObject 取得被点的按钮（Note.ViewDetails、ListItemView.ShowDetail）。
/// </summary>
public class ButtonEvents : MonoBehaviour
{
    public delegate void ButtonDelegate();

    public event ButtonDelegate ClickButton;

    void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    private void OnClick()
    {
        if (ClickButton != null)
        {
            ClickButton();
        }
    }
}
