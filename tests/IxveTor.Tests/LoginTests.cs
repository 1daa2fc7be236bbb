/*
 * Tests the launcher's account lookup against a local portal server started in the constructor.
 * Each test starts the app, calls LookUp and reads the dialog, toasts, spinner and saved profiles.
 * Two tests replace the server: one restarts it on a copy of its data with a changed password, and
 * the other stops it and points PORTAL_URL at its dead address. Refused and unreachable lookups
 * are expected to leave the spinner empty.
 */
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Views;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The launcher's account jobs against the publisher's service stand-in.</summary>
	public sealed class LoginTests : IDisposable
	{
		readonly Phone phone = new Phone();
		/// <summary>
		/// Kept so that tests can stop the server or read its address.
		/// </summary>
		readonly PortalServer.Server server;

		public LoginTests()
		{
			server = phone.StartPortal();
		}

		public void Dispose() { phone.Dispose(); }

		[Fact]
		public void LookingUpAnAccountSavesItsProfileBooksAndCovers()
		{
			phone.Start();

			phone.LookUp("ana", "secreto");

			Assert.Equal("Perfil encontrado, preparando para primer uso ", phone.Dialog.Message);
			Assert.Contains("preparacion completada", DeviceHost.Toasts);
			// A null cover view counts the same as one set to Gone.
			Assert.Equal(ViewStates.Gone, phone.View<Android.Views.View>("cover")?.Visibility ?? ViewStates.Gone);
			Assert.Equal(new[] { "Ana Ruiz" }, phone.SpinnerItems("spinner1"));
			Profile saved = Assert.Single(phone.SavedProfiles());
			Assert.Equal("ana", saved.UserName);
			string textbookCover = Path.Combine(phone.ValreTra, "Book Cover", "Libros de Texto", "ciencias5.png");
			string workbookCover = Path.Combine(phone.ValreTra, "Book Cover", "Cuadernos", "cuaderno-ciencias5.png");
			// The first two books' covers are saved under "Book Cover", one in the textbook folder
			// and one in the workbook folder, and both files must exist.
			Assert.Equal(new[] { textbookCover, workbookCover }, saved.lstMyBookMetadata.Take(2).Select(b => b.CoverPicture));
			Assert.True(File.Exists(textbookCover) && File.Exists(workbookCover));
			Assert.Equal("Cuaderno de Prácticas de Ciencias 5", saved.lstMyBookMetadata[1].Title);

			phone.Press("Ok");
			Assert.Null(DeviceHost.OpenDialog);
		}

		[Fact]
		public void APasswordWithSignsOfAFormStillLooksTheAccountUp()
		{
			server.Stop();
			string data = Path.Combine(phone.Storage, "service");
			// The default data is copied, so the password edit leaves the shared default folder
			// untouched.
			Phone.Copy(PortalServer.Server.DefaultDataFolder, data);
			string accounts = Path.Combine(data, "accounts.json");
			// The new password holds '+' and '&', signs with a meaning in form-encoded data, and
			// the lookup must still succeed with them.
			File.WriteAllText(accounts, File.ReadAllText(accounts).Replace("\"secreto\"", "\"sol+luna&mar\""));
			phone.StartPortal(data);
			phone.Start();

			phone.LookUp("ana", "sol+luna&mar");

			Assert.Equal("Perfil encontrado, preparando para primer uso ", phone.Dialog.Message);
		}

		[Theory]
		[InlineData("ana", "equivocada", "Credenciales Incorrectos")]
		[InlineData("pedro", "clave", "ha alcanzado el numero de dispositivos maximo")]
		public void TheServiceRefusingTheLookUpIsShown(string user, string password, string message)
		{
			phone.Start();

			phone.LookUp(user, password);

			Assert.Equal(message, phone.Dialog.Message);
			Assert.Empty(phone.SpinnerItems("spinner1"));
			Assert.False(File.Exists(Path.Combine(phone.ValreTra, "Profiles.xml")));
		}

		[Fact]
		public void AnUnreachableServiceIsAConnectionError()
		{
			string address = server.BaseUrl;
			server.Stop();
			// The app is pointed through PORTAL_URL at the address of the server that was just
			// stopped.
			Environment.SetEnvironmentVariable("PORTAL_URL", address);
			phone.Start();

			phone.LookUp("ana", "secreto");

			Assert.Equal("Error de Connecion", phone.Dialog.Message);
			Assert.Empty(phone.SpinnerItems("spinner1"));
		}

		[Fact]
		public void WithoutNetworkNothingIsAsked()
		{
			phone.Start();
			// The network is turned off after Start and before the lookup.
			DeviceHost.NetworkOn = false;

			phone.LookUp("ana", "secreto");

			Assert.Equal("No hay conexión de Internet", phone.Dialog.Message);
			Assert.Empty(phone.SpinnerItems("spinner1"));
		}

		[Fact]
		public void ACoverThatCannotBeSavedIsReportedAndTheLauncherRestarts()
		{
			// A folder where the textbook's cover file should go makes its download fail.
			Directory.CreateDirectory(Path.Combine(phone.ValreTra, "Book Cover", "Libros de Texto", "ciencias5.png"));
			phone.Start();
			var first = phone.Current;

			phone.LookUp("ana", "secreto");

			Assert.Equal("¡Alerta!", phone.Dialog.Title);
			Assert.NotEmpty(phone.Dialog.Message);
			// After OK a new launcher instance is current, and it still lists the profile.
			phone.Press("OK");
			Assert.IsType<Activity1>(phone.Current);
			Assert.NotSame(first, phone.Current);
			Assert.Equal(new[] { "Ana Ruiz" }, phone.SpinnerItems("spinner1"));
		}

		[Fact]
		public void DeletingAProfileRemovesItFromTheListAndTheFile()
		{
			phone.Start();
			phone.LookUp("ana", "secreto");
			phone.Press("Ok");

			phone.Tap("btnDeletePfl");
			Assert.Equal("¿Seguro que desea borrar el perfil?", phone.Dialog.Message);
			phone.Press("Si");

			Assert.Contains("Perfil Borrado", DeviceHost.Toasts);
			Assert.Empty(phone.SpinnerItems("spinner1"));
			Assert.Empty(phone.SavedProfiles());
		}

		[Fact]
		public void RegisteringAndTheSocialLinksOpenTheBrowser()
		{
			phone.Start();

			phone.Tap("btn_twitter");
			phone.Tap("button4");
			// Twitter and the register choice each send one view intent, in tap order.
			phone.Press("Registrarte");

			Assert.Equal(new[] { "https://twitter.com/ExamplePublisher", "https://portal.publisher.example/store/ocu/?module=register" },
				DeviceHost.SentIntents.Select(i => i.Data.ToString()));
			Assert.All(DeviceHost.SentIntents, i => Assert.Equal(Android.Content.Intent.ActionView, i.Action));
		}
	}
}
