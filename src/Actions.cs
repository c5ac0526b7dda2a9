/// <summary>
/// The actor animator's ActionType values.
/// </summary>
public enum Actions
{
    Talk = 0,
    Point
}
