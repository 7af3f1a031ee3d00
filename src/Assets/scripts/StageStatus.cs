/// <summary>
/// Int codes 0 to 2 for a stage's status; the fields are static but not const, so they can be
/// reassigned.
/// </summary>
public class StageStatus {
	public static int PASSED = 0;
	public static int PROGRESS = 1;
	public static int UNABLE = 2;
}
