/// <summary>
/// The kind of a tile and of the cell built from it: csGranRun picks the cell's model by it, and the
/// rider's state follows it (hills, mega ramps, half-pipes).
/// </summary>
public enum enCellType
{
	Run,
	StartTile,
	TutorialEnd,
	Hill_Down,
	Mega_Ramp_Start,
	Mega_Ramp,
	Half_Pipe,
	Half_Pipe_End,
	Small_Bridge,
	Bridge,
	Bridge_Left_Lane,
	Bridge_Middle_Lane,
	Bridge_Right_Lane,
	Bridge_Two_Lane,
	Broken_Bridge,
	Broken_Bridge_Center,
	Broken_Bridge_Left,
	Broken_Bridge_Right,
	RoadBridge,
	City_Bridge_Start,
	City_Bridge_End,
	Tunnel_Start,
	Tunnel,
	Park_Gate,
	Underpass_Start,
	Underpass_Tile,
	City_Underpass_End,
	Park_Underpass_End
}
