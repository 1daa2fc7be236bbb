/*
 * These tests check the book manager's download and delete against an in-process service started
 * on a copy of its sample data, so a test can alter that copy freely. The constructor copies the
 * data into the phone's storage, starts the service on it and opens the book manager after looking
 * up ana. Each test then downloads through the grid and checks the dialog message and which of the
 * Xml and Assets folders are left under .ValreTra. Disposing the phone stops the service and
 * deletes the storage, copy included.
 */
using System;
using System.IO;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The book manager's download and delete against the publisher's service stand-in.</summary>
	public sealed class BookDownloadTests : IDisposable
	{
		/// <summary>
		/// The relative location under .ValreTra where the first grid book's chapter files are
		/// expected. Assets swaps "/XML/" for "/Assets/", giving
		/// Books/Assets/Ciencias/G5/Esp/Texto/Libro/.
		/// </summary>
		const string Textbook = "Books/XML/Ciencias/G5/Esp/Texto/Libro/";
		readonly PortalServer.Server server;
		readonly Phone phone = new Phone();
		readonly string data;

		public BookDownloadTests()
		{
			// Keeping the data copy inside phone.Storage lets the phone's Dispose delete it. Edits
			// such as WithoutPictures or the 02.xml link touch only this copy, never
			// DefaultDataFolder.
			data = Path.Combine(phone.Storage, "service");
			Phone.Copy(PortalServer.Server.DefaultDataFolder, data);
			// The server is kept so tests can stop it, or build a URL with a wrong path from its
			// BaseUrl.
			server = phone.StartPortal(data);
			phone.OpenBookManager("ana", "secreto");
		}

		public void Dispose() { phone.Dispose(); }

		string Xml { get { return Path.Combine(phone.ValreTra, Textbook); } }
		string Assets { get { return Path.Combine(phone.ValreTra, Textbook.Replace("/XML/", "/Assets/")); } }

		[Fact]
		public void ADownloadedBookLandsUnpackedWhereItsReadersLookAndShowsAtHome()
		{
			phone.Download(0, "ana", "secreto");

			Assert.Equal("All files has been downloaded", phone.Dialog.Message);
			Assert.True(File.Exists(Path.Combine(Xml, "01.xml")) && File.Exists(Path.Combine(Xml, "02.xml")));
			Assert.True(File.Exists(Path.Combine(Assets, "1/Intro/ChapterOpening/1.png")));
			Assert.True(Directory.Exists(Path.Combine(Assets, "2")));
			// No .zip may remain at the assets root, so chapter archives must end up as the
			// folders "1" and "2".
			Assert.Empty(Directory.GetFiles(Assets, "*.zip"));

			phone.Press("OK");
			DeviceHost.Back();
			// After the dialog is closed and the manager is left, the home list holds exactly the
			// one downloaded book.
			Assert.Equal(1, phone.View<ListView>("ListaLibros").Adapter.Count);
		}

		[Theory]
		[InlineData("ana", "mala", "", "El password es incorrecto")]
		[InlineData("nadie", "mala", "", "El usuario es incorrecto")]
		[InlineData("ana", "secreto", "otro/", "Error de comunicación con el Servidor")]
		[InlineData("ana", "", "", "username or password are empty")]
		public void AnAnswerOtherThanTheTokenIsTold(string user, string password, string path, string message)
		{
			// Only the "otro/" case changes the address; the other cases keep the base URL.
			// Phone.Dispose clears PORTAL_URL because this phone started the portal.
			Environment.SetEnvironmentVariable("PORTAL_URL", server.BaseUrl + path);

			phone.Download(0, user, password);

			Assert.Equal(message, phone.Dialog.Message);
			// Whatever the failure, no chapter folder may be created.
			Assert.False(Directory.Exists(Xml));
		}

		[Fact]
		public void EachTryOfAVisitShowsItsOwnMessage()
		{
			// Alternating failure, success and failure checks that each attempt's dialog shows its
			// own message, not one left over from the attempt before.
			phone.Download(0, "ana", "");
			Assert.Equal("username or password are empty", phone.Dialog.Message);
			phone.Press("OK");
			phone.Download(0, "ana", "secreto");
			Assert.Equal("All files has been downloaded", phone.Dialog.Message);
			phone.Press("OK");
			phone.Download(1, "ana", "");
			Assert.Equal("username or password are empty", phone.Dialog.Message);
		}

		/// <summary>Takes the pictures out of the sample book on the service, so it is all XML.</summary>
		void WithoutPictures()
		{
			// Deletes every chapter subfolder under the copy's Assets; files lying directly in
			// Assets stay.
			foreach (string folder in Directory.GetDirectories(Path.Combine(data, "books/ciencias5/Assets")))
				Directory.Delete(folder, true);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AFileThatFailsToDownloadIsToldAndNothingOfTheBookStays(bool withoutPictures)
		{
			if (withoutPictures)
				WithoutPictures();
			// Replacing 02.xml with a link to a missing "gone.xml" makes serving that one file
			// fail while 01.xml still succeeds. The expected text is the start of the message
			// .NET's HttpClient gives for a non-success status.
			File.Delete(Path.Combine(data, "books/ciencias5/XML/02.xml"));
			File.CreateSymbolicLink(Path.Combine(data, "books/ciencias5/XML/02.xml"), "gone.xml");

			phone.Download(0, "ana", "secreto");

			Assert.StartsWith("Response status code does not indicate success", phone.Dialog.Message);
			// Even the files already fetched before the failure must be gone.
			Assert.False(Directory.Exists(Xml) || Directory.Exists(Assets));
		}

		[Fact]
		public void WithoutNetworkTheManagerSaysSo()
		{
			// Back leaves the manager for the home screen, so the tap on imgReview meets the
			// network check.
			DeviceHost.Back();
			DeviceHost.NetworkOn = false;

			phone.Tap("imgReview");

			Assert.Equal("No Hay Connecion de Internet", phone.Dialog.Message);
		}

		[Fact]
		public void AServiceThatCannotBeReachedIsTold()
		{
			// With the server stopped the connection itself fails, and this gives the same message
			// as a wrong path.
			server.Stop();

			phone.Download(0, "ana", "secreto");

			Assert.Equal("Error de comunicación con el Servidor", phone.Dialog.Message);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DeletingADownloadedBookRemovesItsFilesAndAssets(bool withoutPictures)
		{
			if (withoutPictures)
				WithoutPictures();
			phone.Download(0, "ana", "secreto");
			phone.Press("OK");

			// Tapping a book that is already downloaded asks to delete it instead of downloading
			// it again.
			phone.View<GridView>("gridView2").PerformItemClick(0);
			Assert.Equal("Delete Book?", phone.Dialog.Message);
			phone.Press("Ok");

			Assert.False(Directory.Exists(Xml) || Directory.Exists(Assets));
		}
	}
}
