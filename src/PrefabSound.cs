/// <summary>
/// Two values, numbered zero and one in the order they are declared.
/// </summary>
public enum PrefabSound
{
    _GameOver_1_HighScoreFail, _GameOver_2_HighScoreSuccess
}
