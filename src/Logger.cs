/*
 * Appends timestamped lines to one log file in the temp folder, locking on the shared path string
 * so threads in this process write whole lines in turn.
 */
using System;
using System.IO;

namespace PictureSizer
{
	public class Logger
	{
		public static readonly string FileName = Path.Combine(Path.GetTempPath(), "PictuSizer.log");

		public static void Write(string message)
		{
			lock (FileName)
				File.AppendAllText(FileName, DateTime.Now + " " + message + Environment.NewLine);
		}
		public static void Write(Exception ex)
		{
			Write(ex.ToString());
		}
	}
}
