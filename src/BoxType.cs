/// <summary>
/// Five box kinds; Scenes gives each its own template and mass.
/// </summary>
public enum BoxType
{
	BT_WOOD ,
	BT_PAPER ,
	BT_STONE ,
	BT_STEEL ,
	BT_BALLOON ,
}
