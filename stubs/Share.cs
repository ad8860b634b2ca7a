// Stand-in for the device's share sheet, which is not here: prints what would be shared.
public class Share
{
	public static void CallShare(string title, string subject, string text)
	{
		System.Console.WriteLine("Share title \"" + title + "\" subject \"" + subject + "\" text \"" + text + "\"");
	}
}
