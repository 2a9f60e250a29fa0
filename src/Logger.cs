/*
 * Appends one tab-separated line per call to a log under the user's roaming application data,
 * creating the folder first. Each line holds a sortable local timestamp, the error flag, origin,
 * message and detail flag.
 */
using System;
using System.IO;

namespace Minotra.Software
{
	public static class Logger
	{
		public static string FileLog => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Program", "Log.txt");

		public static void AddLog(bool errore, string origine, string messaggio, bool dettaglio)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileLog));
			File.AppendAllText(FileLog, string.Join("\t", DateTime.Now.ToString("s"), errore, origine, messaggio, dettaglio) + Environment.NewLine);
		}
	}
}
