/// <summary>
/// Sprite kinds of the action button; each value but None indexes UIManager.ActionButtonSprite.
/// </summary>
public enum ButtonSpriteType
{
    Tap,
    Hand,
    Drive,
    None
}
