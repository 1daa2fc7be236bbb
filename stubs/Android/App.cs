// Stand-in of Mono.Android's application types (Android.App, Android.Content, Android.OS):
// only the types and members the app calls, run by Android.Host.DeviceHost.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string ConnectivityService = "connectivity";
		public const string WindowService = "window";

		public virtual Resources Resources { get { return Resources.System; } }
		public virtual AssetManager Assets { get { return AssetManager.Instance; } }
		public virtual string PackageName { get { return DeviceHost.App?.GetName().Name; } }

		public virtual void StartActivity(Intent intent) { DeviceHost.StartActivity(intent); }

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case ConnectivityService: return new Android.Net.ConnectivityManager();
				case InputMethodService: return new InputMethodManager();
				case WindowService: return new WindowManagerImpl();
				default: return null;
			}
		}
	}

	public class ContextWrapper : Context { }

	[Flags]
	public enum ActivityFlags
	{
		ClearTop = 0x4000000,
		ReorderToFront = 0x20000,
		ResetTaskIfNeeded = 0x200000,
		ClearTask = 0x8000,
		NewTask = 0x10000000,
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";

		internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		/// <summary>
		/// The context is ignored here, while Android takes the target's package from it.
		/// </summary>
		public Intent(Context packageContext, Type type) { ComponentType = type; }

		/// <summary>The activity class this intent starts; null for an intent to another app.</summary>
		public Type ComponentType { get; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public ActivityFlags Flags { get; set; }

		public virtual Intent SetAction(string action) { Action = action; return this; }
		public virtual Intent SetType(string type) { Type = type; return this; }
		public virtual Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public virtual Intent PutExtra(string name, string value) { extras[name] = value; return this; }
		public virtual Intent PutExtra(string name, int value) { extras[name] = value; return this; }
		public virtual Intent PutExtras(Bundle extras)
		{
			foreach (var pair in extras.values)
				this.extras[pair.Key] = pair.Value;
			return this;
		}
		public virtual string GetStringExtra(string name)
		{
			return extras.TryGetValue(name, out object value) ? value as string : null;
		}
		public virtual int GetIntExtra(string name, int defaultValue)
		{
			return extras.TryGetValue(name, out object value) && value is int i ? i : defaultValue;
		}
		public virtual bool GetBooleanExtra(string name, bool defaultValue)
		{
			return extras.TryGetValue(name, out object value) && value is bool b ? b : defaultValue;
		}

		public override string ToString()
		{
			return string.Join(" ", new[] { Action, Data?.ToString(), Type }.Where(s => s != null));
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, SensorLandscape = 6 }
}

namespace Android.Content.Res
{
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources System = new Resources();

		public virtual Android.Util.DisplayMetrics DisplayMetrics
		{
			get
			{
				return new Android.Util.DisplayMetrics
				{
					Density = DeviceHost.Density,
					WidthPixels = DeviceHost.ScreenWidth,
					HeightPixels = DeviceHost.ScreenHeight,
				};
			}
		}

		/// <summary>Looks the name up in the app's Resource class; 0 when there is none.</summary>
		public virtual int GetIdentifier(string name, string defType, string defPackage)
		{
			// defPackage is ignored in this stub, while Android searches only the package it
			// names.
			return DeviceHost.GetIdentifier(name, defType);
		}
	}
}

namespace Android.OS
{
	public interface IBinder { }

	public class BaseBundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void PutString(string key, string value) { values[key] = value; }
		public void PutInt(string key, int value) { values[key] = value; }
		public void PutBoolean(string key, bool value) { values[key] = value; }
	}

	public sealed class Bundle : BaseBundle { }

	public class Environment : Java.Lang.Object
	{
		/// <summary>The folder named by EXTERNAL_STORAGE, as Android sets it; default ./sdcard.</summary>
		public static Java.IO.File ExternalStorageDirectory
		{
			get
			{
				string path = System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
				path = System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "sdcard" : path);
				System.IO.Directory.CreateDirectory(path);
				return new Java.IO.File(path);
			}
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public class ActionBar : Java.Lang.Object { }

	public class Activity : ContextThemeWrapper
	{
		readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
		LayoutInflater inflater;

		public virtual Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		/// <summary>The root of the content set by SetContentView.</summary>
		public View ContentView { get; protected set; }
		public virtual LayoutInflater LayoutInflater { get { return inflater ??= new LayoutInflater(this); } }
		public virtual IWindowManager WindowManager { get { return new WindowManagerImpl(); } }
		/// <summary>
		/// Always null in this stub; Android returns the activity's bar whenever its theme gives it
		/// one.
		/// </summary>
		public virtual ActionBar ActionBar { get { return null; } }

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnDestroy() { }
		public virtual bool OnCreateOptionsMenu(IMenu menu) { return false; }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		protected virtual Dialog OnCreateDialog(int id) { return null; }
		/// <summary>Called before each show of a managed dialog, the first one included.</summary>
		protected virtual void OnPrepareDialog(int id, Dialog dialog) { }

		internal void Create() { OnCreate(null); }
		internal void Resume() { OnResume(); }
		internal void Destroy() { OnDestroy(); }

		public virtual void SetContentView(int layoutResID)
		{
			ContentView = LayoutInflater.Inflate(layoutResID, null);
		}

		public View FindViewById(int id) { return ContentView?.FindViewById(id); }
		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			DeviceHost.Finish(this);
		}

		public void RunOnUiThread(Action action)
		{
			if (DeviceHost.OnUiThread)
				action();
			else
				DeviceHost.Post(action);
		}

		/// <summary>A managed dialog: made once per id by OnCreateDialog, prepared and shown on each call.</summary>
		public void ShowDialog(int id)
		{
			if (!managedDialogs.TryGetValue(id, out Dialog dialog))
			{
				dialog = OnCreateDialog(id);
				if (dialog == null)
					throw new ArgumentException("Activity#onCreateDialog did not create a dialog for id " + id);
				managedDialogs[id] = dialog;
			}
			OnPrepareDialog(id, dialog);
			dialog.Show();
		}
	}

	public class ListActivity : Activity
	{
		ListView list;

		public ListView ListView
		{
			get
			{
				if (list == null)
				{
					list = new ListView(this) { Id = Android.Resource.Id.List };
					list.ItemClick += (s, e) => OnListItemClick(list, e.View, e.Position, e.Id);
					ContentView ??= list;
				}
				return list;
			}
		}

		public IListAdapter ListAdapter
		{
			get { return ListView.Adapter; }
			set { ListView.Adapter = value; }
		}

		protected virtual void OnListItemClick(ListView l, View v, int position, long id) { }
	}

	public class Dialog : Java.Lang.Object
	{
		public Dialog(Context context) { Context = context; }

		public Context Context { get; }
		public string Title { get; private set; }

		public virtual void SetTitle(string title) { Title = title; }
		public virtual void SetTitle(Java.Lang.ICharSequence title) { Title = title?.ToString(); }

		public virtual void Show()
		{
			DeviceHost.Dialogs.Remove(this);
			DeviceHost.Dialogs.Add(this);
		}

		public virtual void Dismiss() { DeviceHost.Dialogs.Remove(this); }
	}

	public class AlertDialog : Dialog
	{
		/// <summary>The buttons in the order Android shows them: positive, negative, neutral.</summary>
		public readonly SortedDictionary<int, KeyValuePair<string, EventHandler<Android.Content.DialogClickEventArgs>>> Buttons =
			new SortedDictionary<int, KeyValuePair<string, EventHandler<Android.Content.DialogClickEventArgs>>>();

		protected internal AlertDialog(Context context) : base(context) { }

		public string Message { get; private set; }
		public int Icon { get; private set; }
		public View View { get; private set; }

		public virtual void SetMessage(string message) { Message = message; }
		public virtual void SetIcon(int resId) { Icon = resId; }
		public virtual void SetView(View view) { View = view; }
		public void SetButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler) { SetButton(1, text, handler); }
		public void SetButton2(string text, EventHandler<Android.Content.DialogClickEventArgs> handler) { SetButton(2, text, handler); }
		public void SetButton3(string text, EventHandler<Android.Content.DialogClickEventArgs> handler) { SetButton(3, text, handler); }

		void SetButton(int order, string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
		{
			Buttons[order] = new KeyValuePair<string, EventHandler<Android.Content.DialogClickEventArgs>>(text, handler);
		}

		/// <summary>A user's press of the button with that text: its handler runs, then the dialog closes.</summary>
		public bool Press(string text)
		{
			foreach (var button in Buttons)
			{
				if (button.Value.Key != text)
					continue;
				button.Value.Value?.Invoke(this, new Android.Content.DialogClickEventArgs(-button.Key));
				Dismiss();
				DeviceHost.RunPending();
				return true;
			}
			return false;
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder(Context context) { dialog = new AlertDialog(context); }

			/// <summary>
			/// Returns the same dialog on every call, while Android's Builder makes a new dialog
			/// each time.
			/// </summary>
			public virtual AlertDialog Create() { return dialog; }
			public virtual Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
			public virtual Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
			public virtual Builder SetIcon(int resId) { dialog.SetIcon(resId); return this; }
			public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
			{
				dialog.SetButton(text, handler);
				return this;
			}
		}
	}
}

namespace Android.Net
{
	public abstract class Uri : Java.Lang.Object
	{
		public static Uri Parse(string uriString) { return new StringUri(uriString); }

		sealed class StringUri : Uri
		{
			readonly string text;
			public StringUri(string text) { this.text = text; }
			public override string ToString() { return text; }
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		/// <summary>
		/// Always true in this stub; on Android it reports the network's actual connection state.
		/// </summary>
		public virtual bool IsConnected { get { return true; } }
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		/// <summary>Connected while the device's network is on and this machine has an interface up.</summary>
		public virtual NetworkInfo ActiveNetworkInfo
		{
			get
			{
				bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
					|| n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
				return DeviceHost.NetworkOn && up ? new NetworkInfo() : null;
			}
		}
	}
}
