/// <summary>
/// String constants naming bullet states, such as normal, fire, speed, shield and rocket.
/// </summary>
public class BulletStatus {
	public static string NORMAL = "normal";
	public static string FIRE = "fire";
	public static string FEATHER = "feather";
	public static string SPEED = "speed";
	public static string SHIELD = "shield";
	public static string ROCKET = "rocket";
	public static string CRANK = "crank";
}
