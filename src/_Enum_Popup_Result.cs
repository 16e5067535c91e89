/// <summary>
/// Three values numbered zero to two; _0 is zero and the default.
/// </summary>
public enum _Enum_Popup_Result
{
    _0, _1_Exit, _2_Agree
}
