/// <summary>
/// Customizable body parts, in the order of CustomizationManager.Bodyparts.
/// </summary>
public enum CustomizableThings
{
    Head,
    Body
}
