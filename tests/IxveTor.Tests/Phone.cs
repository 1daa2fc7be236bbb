using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Android.App;
using Android.Host;
using Android.Views;
using Android.Widget;
using LorraRio.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxveTor.Tests
{
	/// <summary>A fresh device for one test: its own external storage folder, the app not yet started.</summary>
	public sealed class Phone : IDisposable
	{
		public Phone()
		{
			Storage = Path.Combine(Path.GetTempPath(), "ixvetor-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Storage);
			Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Storage);
			Activity1.lstProfiles.Clear();
			// A reader's restart state lives in statics that a new process starts without.
			IxveTor.Activities.MainLoadedActivity.email = false;
			IxveTor.Activities.MainLoadedActivity.fontSizeChanged = false;
			IxveTor.Activities.MainLoadedActivity.currentFontSize = 17;
		}

		PortalServer.Server portal;

		public string Storage { get; }
		public string ValreTra { get { return Path.Combine(Storage, ".ValreTra"); } }

		public void Start() { DeviceHost.Start(typeof(Activity1).Assembly); }

		/// <summary>Saves the profile as the only one in Profiles.xml, starts the app and enters the
		/// profile from the launcher.</summary>
		public void Enter(Profile profile)
		{
			Directory.CreateDirectory(ValreTra);
			using (var writer = new StreamWriter(Path.Combine(ValreTra, "Profiles.xml")))
				new XmlSerializer(typeof(List<Profile>)).Serialize(writer, new List<Profile> { profile });
			Start();
			Tap("button3");
		}

		/// <summary>Puts a sample book of the service's data folder on the phone as the download leaves it:
		/// its chapter files at the location, each chapter's assets under the chapter's number beside them.</summary>
		public void PutBook(string folder, string location)
		{
			string sample = Path.Combine(PortalServer.Server.DefaultDataFolder, "books", folder);
			Copy(Path.Combine(sample, "XML"), Path.Combine(ValreTra, location));
			foreach (string chapter in Directory.GetDirectories(Path.Combine(sample, "Assets")))
				Copy(chapter, Path.Combine(ValreTra, location.Replace("/XML/", "/Assets/"), int.Parse(Path.GetFileName(chapter)).ToString()));
		}

		/// <summary>The chapters and their topics that a sample book's metadata lists.</summary>
		public static List<ChapterInfo> SampleChapters(string folder)
		{
			return XDocument.Load(Path.Combine(PortalServer.Server.DefaultDataFolder, "books", folder, "BookMetadata.xml")).Descendants("ChapterInfo")
				.Select(c => new ChapterInfo(c.Element("ChapterName").Value, c.Descendants("string").Select(s => s.Value).ToList())).ToList();
		}

		/// <summary>A book of one chapter with those topics, for a saved profile.</summary>
		public static BookMetadata Book(int id, string title, string course, string location, params string[] topics)
		{
			var chapters = new List<ChapterInfo> { new ChapterInfo("Capítulo 1", topics.ToList()) };
			return new BookMetadata("978-" + id, title, "", course, "ms-appdata:///local/" + location, "", chapters, id, "Libro") { NumberOfChapters = 1 };
		}

		/// <summary>Copies a folder with all that it holds.</summary>
		public static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string folder in Directory.GetDirectories(from))
				Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
		}

		/// <summary>Starts the publisher's service stand-in in-process on a free port (on its own data,
		/// or on a copy in that folder) and points the app at it; Dispose stops it.</summary>
		public PortalServer.Server StartPortal(string dataFolder = null)
		{
			portal = new PortalServer.Server(0, dataFolder);
			portal.Start();
			Environment.SetEnvironmentVariable("PORTAL_URL", portal.BaseUrl);
			return portal;
		}

		public Activity Current { get { return DeviceHost.Current; } }

		public T View<T>(string id) where T : View { return (T)DeviceHost.Find(id); }

		public void Tap(string id) { Assert.True(DeviceHost.Tap(DeviceHost.Find(id)), id + " is not clickable"); }

		public void Type(string id, string text) { View<EditText>(id).Text = text; }

		/// <summary>Taps a row of a list and lets the app act on it.</summary>
		public void Item(string list, int row)
		{
			Assert.True(View<AdapterView>(list).PerformItemClick(row), list + " has no row " + row);
			DeviceHost.RunPending();
		}

		/// <summary>Opens the home screen's first book in its chapter list.</summary>
		public void OpenBook()
		{
			Item("ListaLibros", 0);
			Assert.IsType<IxveTor.Activities.ChapterListActivity>(Current);
		}

		/// <summary>Opens a topic of a chapter from the chapter list in the reader that shows it.</summary>
		public void OpenTopic<T>(int chapter, int topic) where T : Activity
		{
			Item("listView", chapter);
			Item("TopicListView", topic);
			Assert.IsType<T>(Current);
		}

		public void Press(string button) { Assert.True(Dialog.Press(button), "no button " + button); }

		public void Wait() { Assert.True(DeviceHost.WaitIdle(30000), "the app stayed busy"); }

		/// <summary>Looks up an account on the service from the launcher ("Buscar perfil").</summary>
		public void LookUp(string user, string password)
		{
			Tap("button4");
			Type("editTxtUser", user);
			Type("editTxtPssw", password);
			Press("Buscar");
			Wait();
		}

		/// <summary>Looks up the account, enters it and opens the book manager from the home screen.</summary>
		public void OpenBookManager(string user, string password)
		{
			Start();
			LookUp(user, password);
			Press("Ok");
			Tap("button3");
			Tap("imgReview");
		}

		/// <summary>Downloads the book manager's book at that place in its grid, signing in as the user.</summary>
		public void Download(int book, string user, string password)
		{
			View<GridView>("gridView2").PerformItemClick(book);
			Type("promptUserEdt", user);
			Type("promptPasswordEdt", password);
			Press("OK");
			Wait();
		}

		/// <summary>Looks up the account, downloads that book of it through the book manager and goes
		/// back to the home screen.</summary>
		public void LookUpAndDownload(string user, string password, int book)
		{
			OpenBookManager(user, password);
			Download(book, user, password);
			Press("OK");
			DeviceHost.Back();
		}

		public AlertDialog Dialog { get { return (AlertDialog)DeviceHost.OpenDialog; } }

		/// <summary>The texts shown inside a view, depth first.</summary>
		public string[] Texts(string id)
		{
			return DeviceHost.Visible(View<View>(id)).OfType<TextView>().Select(t => t.Text).ToArray();
		}

		public string[] SpinnerItems(string id)
		{
			var spinner = View<Spinner>(id);
			return Enumerable.Range(0, spinner.Adapter.Count).Select(i => spinner.Adapter.GetItem(i).ToString()).ToArray();
		}

		/// <summary>The profiles the app saved in Profiles.xml.</summary>
		public Profile[] SavedProfiles()
		{
			using (var reader = new StreamReader(Path.Combine(ValreTra, "Profiles.xml")))
				return ((List<Profile>)new XmlSerializer(typeof(List<Profile>)).Deserialize(reader)).ToArray();
		}

		public void Dispose()
		{
			DeviceHost.Reset();
			if (portal != null)
			{
				portal.Dispose();
				Environment.SetEnvironmentVariable("PORTAL_URL", null);
			}
			try { Directory.Delete(Storage, true); } catch (IOException) { }
		}
	}
}
