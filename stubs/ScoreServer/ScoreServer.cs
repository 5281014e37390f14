// Stand-in for the score web service that crHighscores and crLeaderboard call over HTTP. It keeps
// the scores in memory. A GET with action=1 answers 0 when there is no score, else
// count:name=score:name=score..., best first; a POST with action=0 stores playername and score
// and answers the player's rank, 1 for the best.
//   dotnet run --project stubs/ScoreServer -- [PORT]   (or SCORE_PORT; 8089 when neither is set)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class ScoreServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

	public ScoreServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_PORT") ?? "8089");
		new ScoreServer(port);
		Console.WriteLine("Score server on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (HttpListenerException)
			{
				return;
			}
			string answer = Answer(context.Request);
			context.Response.StatusCode = answer == null ? 400 : 200;
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "unknown action");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request)
	{
		var fields = request.HttpMethod == "POST" ? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()) : request.QueryString;
		lock (scores)
		{
			if (fields["action"] == "0")
			{
				int score = int.Parse(fields["score"]);
				scores.Add(new KeyValuePair<string, int>(fields["playername"], score));
				Console.WriteLine("Stored " + fields["playername"] + " " + score);
				return (1 + scores.Count(s => s.Value > score)).ToString();
			}
			if (fields["action"] != "1")
				return null;
			if (scores.Count == 0)
				return "0";
			return scores.Count + ":" + string.Join(":", scores.OrderByDescending(s => s.Value).Select(s => s.Key + "=" + s.Value));
		}
	}

	public void Dispose() { listener.Close(); }
}
