// Stand-in for the desktop SIGNAL program (competition control): command line and console of the server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace SignalStub
{
	public static class Program
	{
		private const string Usage =
@"Stand-in for the desktop SIGNAL program: the server PowerSIGNAL's referees connect to.

Usage: mono SignalServer.exe [options]
  --port N                   TCP and UDP port on 127.0.0.1 (default 9125; 0 = a free one)
  --machine NAME             machine name sent in answer to the UDP ""PING"" scan (default SIGNAL)
  --function F               handshake answer FUNCTION:F (e.g. Referee, Timekeeper; 0 or None = none)
  --number N                 handshake answer NUMBER:N
  --competition Prop=Value   handshake answer COMPETITION.Prop:Value (repeatable; e.g. Type=Powerlifting,
                             Name, Rules, Status, Competitor=""Jan Novak"", Exercise, Repetitions,
                             PointsForTechnique, Weight=120.5, Unit=kg)
  --settings Prop=Value      handshake answer SETTINGS.Prop:Value (repeatable; ColorCards,
                             PointsForTechnique, RefereeAsTimekeeper=true)
  --help                     this text

It has no licence and checks none: every handshake is refused with ERROR:LICENSE
(only a test's own code can make it accept a key, through SignalServer.AcceptKey).

Every line a referee sends is printed as ""[id machine] line"".
Every line typed on the console is sent to all referees as it is, e.g.
  FUNCTION Timekeeper | NUMBER 2 | COMPETITION Competitor=Jan Novak | SETTINGS ColorCards=true
  TIMER START,start,period,elapsed,rest,status,mode (ticks; also kept as the timer state) | RESET | PING
except:
  drop                       closes every referee connection (to test reconnecting)
Ctrl+C ends it.";

		public static int Main(string[] args)
		{
			var options = new SignalServerOptions();
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					var name = args[i];
					if (name == "--help" || name == "-h")
					{
						Console.WriteLine(Usage);
						return 0;
					}
					if (i + 1 >= args.Length)
						throw new ArgumentException("missing value for " + name);
					var value = args[++i];
					switch (name)
					{
						case "--port": options.Port = int.Parse(value); break;
						case "--machine": options.MachineName = value; break;
						case "--function": options.Function = value; break;
						case "--number": options.Number = value; break;
						case "--competition": options.Competition.Add(Property(value)); break;
						case "--settings": options.Settings.Add(Property(value)); break;
						default: throw new ArgumentException("unknown option " + name);
					}
				}
			}
			catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is OverflowException)
			{
				Console.Error.WriteLine(ex.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}

			var server = new SignalServer(options);
			server.Start();
			Console.WriteLine("SIGNAL stand-in '" + options.MachineName + "' listening on " + options.Address + ":" + server.Port + " (TCP, UDP); no licence key is accepted.");

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "drop")
					server.Drop();
				else if (line.Length > 0)
					server.Broadcast(line);
			}
			Thread.Sleep(Timeout.Infinite); // console closed: keep serving
			return 0;
		}

		private static KeyValuePair<string, string> Property(string text)
		{
			var i = text.IndexOf('=');
			if (i <= 0 || text.IndexOf(':') >= 0 && text.IndexOf(':') < i)
				throw new ArgumentException("expected Property=Value: " + text);
			return new KeyValuePair<string, string>(text.Substring(0, i), text.Substring(i + 1));
		}
	}
}
