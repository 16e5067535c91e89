/// <summary>
/// Four values numbered zero to three; No, the first, is the default.
/// </summary>
public enum _Enum_RewardVideo
{
    No, Success, Skip, Fail
}
