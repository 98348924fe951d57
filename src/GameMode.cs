/// <summary>
/// The three game phases; the start button sets GM_PLAY.
/// </summary>
public enum GameMode
{
	GM_READY ,
	GM_PLAY ,
	GM_END ,
}
