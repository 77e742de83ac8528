using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in a game started afresh, as a new process would: the game, the stand-ins and the
/// tests are loaded into a new load context, so no static state is carried over from an earlier run.
/// </summary>
public class Fresh : AssemblyLoadContext
{
	protected override Assembly Load(AssemblyName name)
	{
		return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Tests" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	public static void Run(Action<string> body, string dir)
	{
		Invoke(body, dir);
	}

	public static T Run<T>(Func<string, T> body, string dir)
	{
		return (T)Invoke(body, dir);
	}

	private static object Invoke(Delegate body, string dir)
	{
		Module tests = new Fresh().LoadFromAssemblyName(typeof(Fresh).Assembly.GetName()).ManifestModule;
		try
		{
			return tests.ResolveMethod(body.Method.MetadataToken).Invoke(null, new object[] { dir });
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
	}
}

public static class Game
{
	/// <summary>
	/// A new player's persistentDataPath.
	/// </summary>
	public static string NewDir()
	{
		return Path.Combine(Path.GetTempPath(), "cookgame-" + Guid.NewGuid());
	}

	public static void Start(string dir)
	{
		Application.persistentDataPath = dir;
		GameScene.Load();
	}

	public static void StartAndQuit(string dir)
	{
		Start(dir);
		EngineHost.Quit();
	}

	public static T Find<T>(int n = 0)
	{
		return (T)(object)UnityEngine.Object.FindObjectsOfType(typeof(T))[n];
	}

	/// <summary>
	/// Runs SQL on the player's database, with the values as parameters $0, $1, ...
	/// </summary>
	public static object Sql(string dir, string sql, params object[] args)
	{
		using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(dir, ConnectDBMgr.DB_NAME)))
		using (SqliteCommand cmd = new SqliteCommand(sql, conn))
		{
			conn.Open();
			for (int i = 0; i < args.Length; i++)
			{
				cmd.Parameters.AddWithValue("$" + i, args[i]);
			}
			return cmd.ExecuteScalar();
		}
	}

	public static void Yesterday(string dir)
	{
		Sql(dir, "UPDATE PlayData SET AttendDate = $0", DateTime.Today.AddDays(-1));
	}
}

/// <summary>
/// A time server on this machine, at the game's setting: it answers with now in the Date header.
/// </summary>
public sealed class TimeServer : IDisposable
{
	public DateTime now;
	private readonly TcpListener listener;

	public TimeServer(DateTime now)
	{
		this.now = now;
		Uri setting = new Uri(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "TimeServer.txt")).Trim());
		listener = new TcpListener(IPAddress.Loopback, setting.Port);
		listener.Start();
		Task.Run(Serve);
	}

	private async Task Serve()
	{
		try
		{
			while (true)
			{
				using (TcpClient client = await listener.AcceptTcpClientAsync())
				using (NetworkStream stream = client.GetStream())
				{
					await stream.ReadAsync(new byte[4096], 0, 4096);
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + now.ToUniversalTime().ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					await stream.WriteAsync(answer, 0, answer.Length);
				}
			}
		}
		catch (ObjectDisposedException)
		{
		}
		catch (SocketException)
		{
		}
	}

	public void Dispose()
	{
		listener.Stop();
	}
}
