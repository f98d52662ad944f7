// Stand-in for the game's rating server: takes the profile that Data.SendRating posts, keeps each
// uid's latest name and best score in memory, and answers the ten best as a JSON array.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class RatingServer {
	Dictionary<string, string> names = new Dictionary<string, string>();
	Dictionary<string, int> best = new Dictionary<string, int>();

	static void Main(string[] args) {
		new RatingServer().Start(args[0]);
		Console.WriteLine("rating server on " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start(string prefix) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
	}

	void Answer(HttpListenerContext context) {
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&')) {
			string[] parts = pair.Split('=', 2);
			form[parts[0]] = WebUtility.UrlDecode(parts.Length > 1 ? parts[1] : "");
		}
		string uid = form["uid"];
		names[uid] = form["name"];
		best[uid] = Math.Max(best.GetValueOrDefault(uid, int.MinValue), int.Parse(form["score"]));
		List<string> order = best.OrderByDescending(entry => entry.Value).Select(entry => entry.Key).ToList();
		List<string> rows = order.Take(10).Select(id => "{" + Name(id) + ",\"flag\":\"" + (id == uid ? 1 : 0) + "\"," + Score(id) + "}").ToList();
		int place = order.IndexOf(uid) + 1;
		if (place > 10) rows.Add("{\"place\":\"" + place + "\"," + Name(uid) + "," + Score(uid) + "}");
		byte[] body = Encoding.ASCII.GetBytes("[" + string.Join(",", rows) + "]");
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	string Name(string uid) {
		return "\"name\":\"" + Escape(names[uid]) + "\"";
	}

	string Score(string uid) {
		return "\"score\":\"" + best[uid] + "\"";
	}

	/// <summary>Non-ASCII characters, and those the client splits on, as lowercase \uxxxx.</summary>
	static string Escape(string text) {
		return string.Concat(text.Select(c => c > 126 || "\"\\{},:".IndexOf(c) >= 0 ? "\\u" + ((int)c).ToString("x4") : c.ToString()));
	}
}
