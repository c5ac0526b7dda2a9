/*
 * Passes the selected CustomizableThings value as an int, along with Purchased, to
 * CustomizationManager.
 */
using UnityEngine;

public class CustomizationTrigger : MonoBehaviour
{
    public CustomizableThings Things;
    public bool Purchased;

    public void SetTrigger()
    {
        CustomizationManager.Instance.Customization((int)Things, Purchased);
    }
}
