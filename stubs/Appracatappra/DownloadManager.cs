// Stand-in of Appracatappra ActionComponents' DownloadManager, written from the app's calls:
// it downloads each queued URL over HTTP into its folder under the URL's file name, one after
// the other, and reports progress, completion and errors through its events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Android.Host;

namespace Appracatappra.ActionComponents.DownloadManager
{
	public class DownloadManager
	{
		public delegate void FileDownloadProgressPercentDelegate(float percentage);
		public delegate void OverallDownloadProgressPercentDelegate(float percentage);
		public delegate void AllDownloadsCompletedDelegate();
		public delegate void DownloadErrorDelegate(string message);

		public event FileDownloadProgressPercentDelegate FileDownloadProgressPercent;
		public event OverallDownloadProgressPercentDelegate OverallDownloadProgressPercent;
		public event AllDownloadsCompletedDelegate AllDownloadsCompleted;
		public event DownloadErrorDelegate DownloadError;

		readonly Queue<KeyValuePair<string, string>> queue = new Queue<KeyValuePair<string, string>>();
		bool working;

		/// <summary>The URL being downloaded now.</summary>
		public string downloadingURL { get; private set; } = "";

		public int filesInQueue { get { return queue.Count; } }

		/// <summary>Queued files count as the device's work in progress until they are downloaded.</summary>
		public void QueueFile(string url, string downloadDirectory)
		{
			queue.Enqueue(new KeyValuePair<string, string>(url, downloadDirectory));
			if (!working)
			{
				working = true;
				DeviceHost.BeginWork();
			}
		}

		/// <summary>Downloads the queue on the calling thread; the first failure ends it with DownloadError.</summary>
		public void StartDownloading()
		{
			try
			{
				int total = queue.Count, done = 0;
				using (var client = new HttpClient())
				{
					while (queue.Count > 0)
					{
						KeyValuePair<string, string> file = queue.Dequeue();
						downloadingURL = file.Key;
						try
						{
							byte[] data = client.GetByteArrayAsync(file.Key).GetAwaiter().GetResult();
							File.WriteAllBytes(Path.Combine(file.Value, Path.GetFileName(new Uri(file.Key).LocalPath)), data);
						}
						catch (Exception e)
						{
							queue.Clear();
							DownloadError?.Invoke(e.Message);
							return;
						}
						done++;
						FileDownloadProgressPercent?.Invoke(1f);
						OverallDownloadProgressPercent?.Invoke((float)done / total);
					}
				}
				AllDownloadsCompleted?.Invoke();
			}
			finally
			{
				if (working)
				{
					working = false;
					DeviceHost.EndWork();
				}
			}
		}
	}
}
