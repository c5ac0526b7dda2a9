/// <summary>
/// Times of day; each value indexes TimeManager.Lights.
/// </summary>
public enum TimeSettings
{
    Morning,
    Day
}
