// Stands in for the game's server (not part of the game): a console program that listens on
// 127.0.0.1 and answers the client's packets. Port: the first argument, else "serverPort" of the selected config in
// src/Resources/LocalData/serverConfig.json; 0 picks a free port. Prints "listening 127.0.0.1:<port>".
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : ConfigPort();
			Server server = Server.Start(port);
			Console.WriteLine("listening 127.0.0.1:" + server.Port);
			Console.Out.Flush();
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public static int ConfigPort()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "serverConfig.json");
			if (File.Exists(path) == false)
				path = Path.Combine("src", "Resources", "LocalData", "serverConfig.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				// The entry of "configs" named by "selected_config".
				string selected = doc.RootElement.GetProperty("selected_config").GetString();
				foreach (JsonElement config in doc.RootElement.GetProperty("configs").EnumerateArray())
				{
					if (config.GetProperty("name").GetString() != selected)
						continue;
					JsonElement value = config.GetProperty("serverPort");
					return value.ValueKind == JsonValueKind.Number ? value.GetInt32() : int.Parse(value.GetString());
				}
				throw new InvalidDataException("no config named " + selected);
			}
		}
	}
}
