// SDK stand-in: Facebook and Appota sign-in; each answers at once with the id and token of a signed-in test player.
namespace Facebook
{
	public static class FB
	{
		public static string userId = "100001";
		public static string accessToken = "fbtoken100001";

		public static void Login(System.Action<string, string> callback)
		{
			callback(userId, accessToken);
		}
	}
}

public static class Appota
{
	public static string accessToken = "appota100001";

	public static void Login(System.Action<string> callback)
	{
		callback(accessToken);
	}
}
