// A stand-in for the game's high-score server: keeps and writes the query of each request, answers 200.
using System.Collections.Generic;
using System.Net;
using System.Threading;

public class ScoreServer
{
	public List<string> queries = new();

	public ScoreServer(string url)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				var c = listener.GetContext();
				lock (queries) queries.Add(c.Request.Url.Query);
				System.Console.WriteLine("server got " + c.Request.Url.Query);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}
}
