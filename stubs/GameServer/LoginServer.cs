// Login server stand-in (HTTP GET, JSON); Facebook and Appota sign-in accept any non-empty token, as there is no provider to ask.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
	public class LoginServer
	{
		State state;
		string gameUrl;
		static JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public LoginServer(State state, string gameUrl)
		{
			this.state = state;
			this.gameUrl = gameUrl;
		}

		// The client escapes the typed values of the query (name, passwords, phone) and sums them as typed, so they are read decoded.
		public string answer(string endpoint, string query)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int i = part.IndexOf('=');
				if (i > 0)
					q[part.Substring(0, i)] = WebUtility.UrlDecode(part.Substring(i + 1));
			}
			switch (endpoint)
			{
				case "config":
					return JsonSerializer.Serialize(new { status = 0, submitApple = state.submitApple ? 1 : 0 });
				case "submitting":
					return ok();
				case "login":
					return login(q);
				case "register":
					return register(q);
				case "loginInstant":
					return loginInstant(q);
				case "changePassword":
					return changePassword(q);
				case "loginFB":
					return loginFB(q);
				case "loginAppota":
					return loginAppota(q);
			}
			return fail("Yêu cầu không hợp lệ");
		}

		static string get(Dictionary<string, string> q, string key)
		{
			string value;
			return q.TryGetValue(key, out value) ? value : "";
		}

		public static string md5Sum(string s)
		{
			return Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s)));
		}

		static bool checkSum(Dictionary<string, string> q, string fields)
		{
			string salt = get(q, "salt");
			return salt.Length > 0 && get(q, "checksum") == md5Sum(md5Sum(fields + salt));
		}

		static bool isUserName(string name)
		{
			foreach (char c in name)
				if (!char.IsAsciiLetterOrDigit(c))
					return false;
			return true;
		}

		static bool isPassword(string pass)
		{
			foreach (char c in pass)
				if (c < 33 || c > 126)
					return false;
			return true;
		}

		static string ok()
		{
			return "{\"status\":0}";
		}

		static string fail(string desc)
		{
			return JsonSerializer.Serialize(new { status = 1, desc = desc }, options);
		}

		string loginAnswer(Account acc)
		{
			return JsonSerializer.Serialize(new
			{
				status = 0,
				username = acc.username,
				session = state.newSession(acc),
				servers = new[] { new { id = 1, name = "Máy chủ 1", ip = gameUrl, newServer = 1, playing = 0 } }
			}, options);
		}

		string login(Dictionary<string, string> q)
		{
			string username = get(q, "username");
			string password = get(q, "password");
			if (!checkSum(q, username + password))
				return fail("Dữ liệu đăng nhập không hợp lệ");
			Account acc = state.getAccount(username);
			if (acc == null)
				return fail("Tài khoản không tồn tại");
			if (acc.password != password)
				return fail("Mật khẩu không chính xác");
			return loginAnswer(acc);
		}

		string register(Dictionary<string, string> q)
		{
			string username = get(q, "username");
			string password = get(q, "password");
			if (!checkSum(q, username + password))
				return fail("Dữ liệu đăng ký không hợp lệ");
			if (username.Length < 4 || username.Length > 25)
				return fail("Tên đăng nhập phải dài từ 4 - 25 ký tự");
			if (password.Length < 4 || password.Length > 25)
				return fail("Mật khẩu phải dài từ 4 - 25 ký tự");
			if (!isUserName(username))
				return fail("Tên đăng nhập chỉ được có số và chữ");
			if (!isPassword(password))
				return fail("Mật khẩu không được lưu ký tự đặc biệt");
			if (state.getAccount(username) != null)
				return fail("Tên đăng nhập đã tồn tại");
			return loginAnswer(state.addAccount(username, password));
		}

		// The udid is summed as the client escaped it, which is how it arrives in the query.
		string loginInstant(Dictionary<string, string> q)
		{
			string udid = get(q, "udid");
			if (udid.Length == 0 || !checkSum(q, WebUtility.UrlEncode(udid)))
				return fail("Dữ liệu đăng nhập không hợp lệ");
			foreach (Account a in state.accounts.Values)
				if (a.udid == udid)
					return loginAnswer(a);
			string name;
			int n = state.accounts.Count;
			do
				name = "khach" + ++n;
			while (state.getAccount(name) != null);
			Account acc = state.addAccount(name, null);
			acc.udid = udid;
			return loginAnswer(acc);
		}

		string changePassword(Dictionary<string, string> q)
		{
			string username = get(q, "username");
			string oldPassword = get(q, "oldPassword");
			string newPassword = get(q, "newPassword");
			if (!checkSum(q, username + oldPassword))
				return fail("Dữ liệu không hợp lệ");
			Account acc = state.getAccount(username);
			if (acc == null || acc.password == null)
				return fail("Tài khoản không tồn tại");
			if (acc.password != oldPassword)
				return fail("Mật khẩu cũ không chính xác");
			if (newPassword.Length < 4 || newPassword.Length > 25)
				return fail("Mật khẩu phải dài từ 4- 25 kí tự");
			if (!isPassword(newPassword))
				return fail("Mật khẩu không được dùng kí tự đặc biệt");
			acc.password = newPassword;
			return ok();
		}

		// The account of a Facebook or Appota sign-in has no password; a registered name is not taken over.
		string signIn(string name)
		{
			Account acc = state.getAccount(name) ?? state.addAccount(name, null);
			if (acc.password != null)
				return fail("Tên tài khoản đã được dùng");
			return loginAnswer(acc);
		}

		string loginFB(Dictionary<string, string> q)
		{
			string fbId = get(q, "fbId");
			string token = get(q, "accessToken");
			if (fbId.Length <= 2 || !fbId.StartsWith("fb") || token.Length == 0 || !checkSum(q, fbId + token))
				return fail("Đăng nhập Facebook thất bại");
			return signIn(fbId);
		}

		string loginAppota(Dictionary<string, string> q)
		{
			string token = get(q, "accessToken");
			if (token.Length == 0)
				return fail("Đăng nhập Appota thất bại");
			return signIn("ap" + md5Sum(token).Substring(0, 12));
		}
	}
}
