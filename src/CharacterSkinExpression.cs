/// <summary>
/// Four values, _Idle through _Dead, numbered zero to three in declared order.
/// </summary>
public enum CharacterSkinExpression
{
    _Idle, _Potion, _HighScore, _Dead
}
