// The stand-in device: starts the app's MainLauncher activity on the Android stand-in and takes a
// user's commands, one a line, from standard input, printing the screen after each. See README.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Device
{
	static class Program
	{
		static int toastsShown, intentsShown;

		static int Main()
		{
			Run(() => DeviceHost.Start(typeof(IxveTor.Activity1).Assembly));
			Print();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				string command = words[0];
				if (command == "quit")
					break;
				try
				{
					Run(() => Do(command, words.Skip(1).ToArray(), line));
				}
				catch (UsageException e)
				{
					Console.WriteLine("? " + e.Message);
					continue;
				}
				Run(DeviceHost.RunPending);
				Print();
			}
			return 0;
		}

		/// <summary>A command the device does not understand or cannot carry out.</summary>
		sealed class UsageException : Exception
		{
			public UsageException(string message) : base(message) { }
		}

		/// <summary>Runs the app's work; when the app throws, says so as Android does and goes on.</summary>
		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e) when (!(e is UsageException))
			{
				Exception cause = e is AppCrashException ? e.InnerException : e;
				Console.WriteLine("!! The app stopped: " + cause.GetBaseException().Message);
				Console.WriteLine(cause);
			}
		}

		static void Do(string command, string[] args, string line)
		{
			switch (command)
			{
				case "screen":
					break;
				case "tap":
					string target = line.Substring(4).Trim();
					View view = DeviceHost.Find(target) ?? throw new UsageException("nothing on screen is " + target);
					if (!DeviceHost.Tap(view))
						Console.WriteLine("(not clickable)");
					break;
				case "type":
					Need(args, 1);
					View field = DeviceHost.Find(args[0]) ?? throw new UsageException("no view " + args[0]);
					Type(field, args.Length > 1 ? args[1] : string.Empty);
					break;
				case "select":
					Need(args, 2);
					Spinner spinner = DeviceHost.Find(args[0]) as Spinner ?? throw new UsageException("no spinner " + args[0]);
					spinner.SetSelection(int.Parse(args[1]));
					DeviceHost.RunPending();
					break;
				case "item":
					Need(args, 2);
					AdapterView list = DeviceHost.Find(args[0]) as AdapterView ?? throw new UsageException("no list " + args[0]);
					if (!list.PerformItemClick(int.Parse(args[1])))
						Console.WriteLine("(no such row)");
					DeviceHost.RunPending();
					break;
				case "button":
					var dialog = DeviceHost.OpenDialog as AlertDialog ?? throw new UsageException("no dialog open");
					if (!dialog.Press(line.Substring(6).Trim()))
						throw new UsageException("the dialog has no button " + line.Substring(6).Trim());
					break;
				case "back":
					DeviceHost.Back();
					break;
				case "home":
					DeviceHost.Home();
					break;
				case "wait":
					if (!DeviceHost.WaitIdle())
						Console.WriteLine("(still busy)");
					break;
				case "start":
					Need(args, 1);
					string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					System.Type type = typeof(IxveTor.Activity1).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[1] || t.FullName == parts[1])
						?? throw new UsageException("no activity " + parts[1]);
					var intent = new Android.Content.Intent(DeviceHost.Current, type);
					foreach (string pair in parts.Skip(2))
					{
						int eq = pair.IndexOf('=');
						intent.PutExtra(pair.Substring(0, eq), pair.Substring(eq + 1));
					}
					DeviceHost.Current?.StartActivity(intent);
					DeviceHost.RunPending();
					break;
				case "network":
					Need(args, 1);
					DeviceHost.NetworkOn = args[0] == "on";
					break;
				default:
					throw new UsageException("unknown command " + command);
			}
		}

		static string[] Need(string[] args, int count)
		{
			if (args.Length < count)
				throw new UsageException("missing arguments");
			return args;
		}

		static void Type(View view, string text)
		{
			switch (view)
			{
				case EditText edit:
					edit.Text = text;
					break;
				case DatePicker date:
					DateTime d = DateTime.Parse(text);
					date.UpdateDate(d.Year, d.Month - 1, d.Day);
					break;
				case TimePicker time:
					TimeSpan t = TimeSpan.Parse(text);
					time.CurrentHour = new Java.Lang.Integer(t.Hours);
					time.CurrentMinute = new Java.Lang.Integer(t.Minutes);
					break;
				default:
					throw new UsageException("not a text field");
			}
		}

		// The screen

		static void Print()
		{
			Activity current = DeviceHost.Current;
			if (current == null)
			{
				Console.WriteLine("== no activity: the app is closed");
				return;
			}
			Console.WriteLine("== " + current.GetType().Name);
			if (current.ContentView != null)
				PrintTree(current.ContentView, 1);
			if (DeviceHost.OpenDialog is Dialog dialog)
			{
				Console.WriteLine("-- dialog" + (dialog.Title != null ? ": " + dialog.Title : ""));
				if (dialog is AlertDialog alert)
				{
					if (alert.Message != null)
						Console.WriteLine("  " + alert.Message);
					if (alert.View != null)
						PrintTree(alert.View, 1);
					Console.WriteLine("  buttons: " + string.Join(" | ", alert.Buttons.Values.Select(b => "[" + b.Key + "]")));
				}
			}
			foreach (string toast in DeviceHost.Toasts.Skip(toastsShown))
				Console.WriteLine("-- toast: " + toast);
			toastsShown = DeviceHost.Toasts.Count;
			foreach (var intent in DeviceHost.SentIntents.Skip(intentsShown))
				Console.WriteLine("-- intent sent: " + intent);
			intentsShown = DeviceHost.SentIntents.Count;
		}

		static void PrintTree(View view, int depth)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			string line = Describe(view);
			if (line != null)
			{
				Console.WriteLine(new string(' ', depth * 2) + line);
				depth++;
			}
			if (view is AdapterView list && !(view is AbsSpinner))
			{
				int i = 0;
				foreach (View row in list.Rows())
					Console.WriteLine(new string(' ', depth * 2) + "row " + i++ + ": " + string.Join(" | ", RowTexts(row)));
				return;
			}
			foreach (View child in view.ShownChildren())
				PrintTree(child, depth);
		}

		static IEnumerable<string> RowTexts(View row)
		{
			return DeviceHost.Visible(row).Select(v => v is TextView t ? t.Text.Trim()
				: v is ImageView i && (i.ImageBitmap != null || i.ImageResource != 0) ? "[image " + ImageName(i) + "]" : null)
				.Where(s => !string.IsNullOrEmpty(s));
		}

		static string ImageName(ImageView image)
		{
			if (image.ImageBitmap != null)
				return System.IO.Path.GetFileName(image.ImageBitmap.Path) + (image.ImageBitmap.IsRecycled ? " (recycled: Android cannot draw it)" : "");
			return DeviceHost.ResourceName("Drawable", image.ImageResource) ?? image.ImageResource.ToString();
		}

		/// <summary>One line for a view worth showing: those with an id, a text or an image.</summary>
		static string Describe(View view)
		{
			string id = view.Id != 0 ? DeviceHost.IdName(view.Id) : null;
			var parts = new List<string>();
			if (id != null)
				parts.Add(id);
			parts.Add(view.GetType().Name);
			switch (view)
			{
				case Spinner spinner:
					parts.Add("selected: " + (spinner.SelectedItem?.ToString() ?? "-"));
					var items = new List<string>();
					for (int i = 0; spinner.Adapter != null && i < spinner.Adapter.Count; i++)
						items.Add(spinner.Adapter.GetItem(i).ToString());
					parts.Add("items: [" + string.Join(", ", items) + "]");
					break;
				case CompoundButton check:
					parts.Add("\"" + check.Text + "\"" + (check.Checked ? " [x]" : " [ ]"));
					break;
				case EditText edit:
					parts.Add("\"" + edit.Text + "\"" + (string.IsNullOrEmpty(edit.Hint) ? "" : " hint: " + edit.Hint));
					break;
				case TextView text:
					if (id == null && string.IsNullOrWhiteSpace(text.Text))
						return null;
					parts.Add("\"" + text.Text.Trim() + "\"");
					break;
				case ImageView image:
					if (image.ImageBitmap != null || image.ImageResource != 0)
						parts.Add("[image " + ImageName(image) + "]");
					break;
				case ProgressBar progress:
					parts.Add(progress.Progress + "%");
					break;
				case DatePicker date:
					parts.Add(date.DateTime.ToString("yyyy-MM-dd"));
					break;
				case TimePicker time:
					parts.Add(time.CurrentHour + ":" + time.CurrentMinute.ToString().PadLeft(2, '0'));
					break;
				default:
					if (id == null)
						return null;
					break;
			}
			if (!view.Enabled)
				parts.Add("(disabled)");
			else if (!view.Clickable && (view is Button || view is ImageView) && view.Id != 0)
				parts.Add("(not clickable)");
			return string.Join(" ", parts);
		}
	}
}
