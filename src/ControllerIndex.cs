/// <summary>
/// Identifies which controller an input refers to; zero means none.
/// </summary>
public enum ControllerIndex
{
    NONE = 0,
    RIGHT_CONTROLLER = 1,
    LEFT_CONTROLLER = 2,
}
