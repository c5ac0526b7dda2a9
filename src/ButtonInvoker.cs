/*
 * Fires every listener on the referenced Button as if it were clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInvoker : MonoBehaviour
{
    public Button Button;

    public void OnClickInvokeButtton()
    {
        Button.onClick.Invoke();
    }
}
