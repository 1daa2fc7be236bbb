// Stand-in of an Android device's system side: the app's one UI thread with its looper, the
// activity back stack, dialogs and toasts on the screen, intents sent to other apps, and the
// app's resources (Resource ids, layouts, assets). The stand-in device and the tests drive it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	/// <summary>Raised by the host when the app throws on its UI thread, as Android stops an app.</summary>
	public class AppCrashException : Exception
	{
		public AppCrashException(Exception inner) : base("The app stopped: " + inner.GetBaseException().Message, inner) { }
	}

	public static class DeviceHost
	{
		static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		static readonly AutoResetEvent posted = new AutoResetEvent(false);
		static int busy;
		static int pendingStarts;
		static Thread uiThread;
		static HttpWatch httpWatch;
		static Type resource;

		public static Assembly App { get; private set; }
		public static string AppDirectory { get; private set; }
		public static readonly List<Activity> Activities = new List<Activity>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		public static readonly List<string> Toasts = new List<string>();
		public static readonly List<Intent> SentIntents = new List<Intent>();
		public static bool NetworkOn = true;
		public const int ScreenWidth = 1280, ScreenHeight = 800;
		public const float Density = 1f;

		/// <summary>The activity on top of the back stack.</summary>
		public static Activity Current { get { return Activities.LastOrDefault(a => !a.IsFinishing); } }

		/// <summary>The dialog on top of the current activity, if one is open.</summary>
		public static Dialog OpenDialog { get { return Dialogs.LastOrDefault(d => d.Context == Current); } }

		/// <summary>Makes the calling thread the app's UI thread and starts its MainLauncher activity.</summary>
		public static void Start(Assembly app)
		{
			httpWatch = httpWatch ?? new HttpWatch();
			Reset();
			App = app;
			AppDirectory = Path.GetDirectoryName(app.Location);
			resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
			Type launcher = app.GetTypes().First(t => typeof(Activity).IsAssignableFrom(t)
				&& t.GetCustomAttribute<ActivityAttribute>() is ActivityAttribute a && a.MainLauncher);
			StartActivity(new Intent(Current, launcher));
			RunPending();
		}

		/// <summary>Ends every activity and forgets the screen, so the next Start begins afresh.</summary>
		public static void Reset()
		{
			while (queue.TryDequeue(out _)) { }
			Activities.Clear();
			Dialogs.Clear();
			Toasts.Clear();
			SentIntents.Clear();
			NetworkOn = true;
			busy = 0;
			pendingStarts = 0;
			uiThread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(new LooperContext());
		}

		public static bool OnUiThread { get { return Thread.CurrentThread == uiThread; } }

		public static void Post(Action action)
		{
			queue.Enqueue(action);
			posted.Set();
		}

		/// <summary>Marks work in progress off the UI thread (a download), which Idle waits for.</summary>
		public static void BeginWork() { Interlocked.Increment(ref busy); }
		public static void EndWork() { Interlocked.Decrement(ref busy); posted.Set(); }

		/// <summary>Runs what is posted to the UI thread now, without waiting for more.</summary>
		public static void RunPending()
		{
			while (queue.TryDequeue(out Action action))
				Run(action);
		}

		/// <summary>Runs posted UI work until nothing is posted and no awaited request or download is
		/// still going. Returns false when that does not happen within the timeout.</summary>
		public static bool WaitIdle(int timeoutMs = 60000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (true)
			{
				RunPending();
				if (Volatile.Read(ref busy) <= 0 && queue.IsEmpty)
					return true;
				TimeSpan left = end - DateTime.Now;
				if (left <= TimeSpan.Zero)
					return false;
				posted.WaitOne(left < TimeSpan.FromMilliseconds(200) ? left : TimeSpan.FromMilliseconds(200));
			}
		}

		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				throw new AppCrashException(e);
			}
		}

		/// <summary>Counts the app's HTTP requests as work in progress from the call that sends one,
		/// also one whose task nobody awaits, until a moment after its answer, by when the code that
		/// awaits it is posted.</summary>
		sealed class HttpWatch : System.Diagnostics.Tracing.EventListener
		{
			protected override void OnEventSourceCreated(System.Diagnostics.Tracing.EventSource source)
			{
				if (source.Name == "System.Net.Http")
					EnableEvents(source, System.Diagnostics.Tracing.EventLevel.Informational);
			}

			protected override void OnEventWritten(System.Diagnostics.Tracing.EventWrittenEventArgs e)
			{
				if (e.EventName == "RequestStart")
					BeginWork();
				else if (e.EventName == "RequestStop")
					Task.Delay(100).ContinueWith(_ => EndWork());
			}
		}

		sealed class LooperContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) { DeviceHost.Post(() => d(state)); }
			public override void Send(SendOrPostCallback d, object state)
			{
				if (OnUiThread) { d(state); return; }
				var done = new ManualResetEventSlim();
				DeviceHost.Post(() => { try { d(state); } finally { done.Set(); } });
				done.Wait();
			}
			// An async void method counts as work in progress until it returns.
			public override void OperationStarted() { BeginWork(); }
			public override void OperationCompleted() { EndWork(); }
			public override SynchronizationContext CreateCopy() { return this; }
		}

		// Activities

		internal static void StartActivity(Intent intent)
		{
			if (intent.ComponentType == null)
			{
				// An intent for another app (browser, e-mail) is recorded, not run.
				SentIntents.Add(intent);
				return;
			}
			Interlocked.Increment(ref pendingStarts);
			Post(() =>
			{
				Interlocked.Decrement(ref pendingStarts);
				Launch(intent);
			});
		}

		static void Launch(Intent intent)
		{
			if ((intent.Flags & ActivityFlags.ReorderToFront) != 0)
			{
				Activity running = Activities.LastOrDefault(a => !a.IsFinishing && a.GetType() == intent.ComponentType);
				if (running != null)
				{
					Activities.Remove(running);
					Activities.Add(running);
					running.Resume();
					return;
				}
			}
			if ((intent.Flags & ActivityFlags.ClearTop) != 0)
			{
				// The running instance and every activity above it close; a new instance takes its place.
				int at = Activities.FindLastIndex(a => !a.IsFinishing && a.GetType() == intent.ComponentType);
				foreach (Activity closed in Activities.Skip(at < 0 ? Activities.Count : at).ToList())
				{
					Activities.Remove(closed);
					Dialogs.RemoveAll(d => d.Context == closed);
					closed.Destroy();
				}
			}
			var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
			activity.Intent = intent;
			Activities.Add(activity);
			activity.Create();
			activity.Resume();
		}

		internal static void Finish(Activity activity)
		{
			Post(() =>
			{
				bool wasTop = Activities.LastOrDefault() == activity;
				Activities.Remove(activity);
				Dialogs.RemoveAll(d => d.Context == activity);
				activity.Destroy();
				Activity top = Current;
				if (wasTop && top != null && Volatile.Read(ref pendingStarts) == 0)
					top.Resume();
			});
		}

		/// <summary>The Back key: closes the open dialog, else finishes the current activity.</summary>
		public static void Back()
		{
			Dialog dialog = OpenDialog;
			if (dialog != null)
				dialog.Dismiss();
			else if (Current != null)
				Current.Finish();
			RunPending();
		}

		/// <summary>The action bar's app icon, which the activity gets as its options item.</summary>
		public static void Home()
		{
			Current?.OnOptionsItemSelected(new HomeItem());
			RunPending();
		}

		sealed class HomeItem : Java.Lang.Object, IMenuItem { }

		// Resources

		/// <summary>Name of a value in one of the app's Resource classes (Id, Layout, Drawable...), or null.</summary>
		public static string ResourceName(string kind, int value)
		{
			Type nested = resource?.GetNestedType(kind);
			FieldInfo field = nested?.GetFields(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == value);
			return field?.Name;
		}

		/// <summary>Resource.Id name of an id value, or null.</summary>
		public static string IdName(int id)
		{
			if (id == Android.Resource.Id.Text1) return "text1";
			if (id == Android.Resource.Id.List) return "list";
			return ResourceName("Id", id);
		}

		/// <summary>Value of a constant in one of the app's Resource classes (case-sensitive); 0 when absent.</summary>
		public static int GetIdentifier(string name, string kind)
		{
			string className = char.ToUpperInvariant(kind[0]) + kind.Substring(1);
			FieldInfo field = resource?.GetNestedType(className)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
			return field == null ? 0 : (int)field.GetValue(null);
		}

		/// <summary>The file of a layout id: Resources/layout/NAME.axml, or an XML drawable.</summary>
		internal static string LayoutFile(int id)
		{
			string name = ResourceName("Layout", id);
			if (name != null)
				return Path.Combine(AppDirectory, "Resources", "layout", name + ".axml");
			name = ResourceName("Drawable", id);
			if (name != null)
				return Path.Combine(AppDirectory, "Resources", "drawable", name + ".xml");
			throw new InvalidOperationException("Resource ID #0x" + id.ToString("x") + " is no layout");
		}

		internal static string AssetFile(string name)
		{
			return Path.Combine(AppDirectory, "Assets", name);
		}

		// Looking at and touching the screen

		/// <summary>The root views on screen, topmost first: the open dialog's content, then the activity's.</summary>
		public static IEnumerable<View> Roots()
		{
			Dialog dialog = OpenDialog;
			if (dialog is AlertDialog alert && alert.View != null)
				yield return alert.View;
			if (Current?.ContentView != null)
				yield return Current.ContentView;
		}

		/// <summary>The visible views under a root, depth first, list rows included.</summary>
		public static IEnumerable<View> Visible(View root)
		{
			if (root == null || root.Visibility != ViewStates.Visible)
				yield break;
			yield return root;
			foreach (View child in root.ShownChildren())
				foreach (View v in Visible(child))
					yield return v;
		}

		/// <summary>The visible view with that id name (dialog first), else the visible view showing that text.</summary>
		public static View Find(string idOrText)
		{
			List<View> views = Roots().SelectMany(Visible).ToList();
			return views.FirstOrDefault(v => v.Id != 0 && IdName(v.Id) == idOrText)
				?? views.FirstOrDefault(v => v is TextView t && (t.Text ?? "").Trim() == idOrText);
		}

		/// <summary>A user's tap: nothing happens on a disabled or unclickable view.</summary>
		public static bool Tap(View view)
		{
			if (!view.Enabled || !view.Clickable)
				return false;
			view.PerformClick();
			RunPending();
			return true;
		}
	}
}
