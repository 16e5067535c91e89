/// <summary>
/// Two values; No is zero, so it is this type's default value.
/// </summary>
public enum _Enum_GameState
{
    No, PlayerDead
}
