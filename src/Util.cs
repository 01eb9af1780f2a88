/// <summary>
/// Accepts a debug message and does nothing with it.
/// </summary>
public class Util
{
	public static void DebugLog(object message)
	{
	}
}
