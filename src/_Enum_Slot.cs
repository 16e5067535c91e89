/// <summary>
/// Declares no members, so its default value zero has no name.
/// </summary>
public enum _Enum_Slot
{
}
