/// <summary>
/// Formats a play time in seconds, e.g. 238533 gives "2 days 18 hours 15 minutes 33 seconds".
/// </summary>
public class _Seconds {

	public static string toString(int Seconds) {
		int Days = Seconds / 86400;
		int Hours = Seconds % 86400 / 3600;
		int Minutes = Seconds % 3600 / 60;
		return Days + " days " + Hours + " hours " + Minutes + " minutes " + Seconds % 60 + " seconds";
	}
}
