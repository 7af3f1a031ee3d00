/// <summary>
/// String constants for a throw's stage status, which GameHandler compares to step from READY
/// onward.
/// </summary>
public class GameStatus {
	public static string SET = "set";
	public static string READY = "ready";
	public static string FIRE = "fire";
	public static string FLY = "fly";
	public static string FLY_EVENT = "flyEvent";
	public static string FLY_END = "flyEnd";
}
