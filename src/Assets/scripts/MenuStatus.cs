/// <summary>
/// String constants naming menu states, such as default, select, store and in-game.
/// </summary>
public class MenuStatus {
	public static string DEFAULT = "default";
	public static string SELECT = "select";
	public static string STORE = "store";
	public static string IN_GAME = "inGame";
	public static string STAR = "star";
}
