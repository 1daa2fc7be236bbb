/*
 * Checks the launcher at start. With a hand-written Profiles.xml, the spinner lists each profile
 * as full name and last name. With no app folder, starting creates it and the spinner is empty.
 */
using System.IO;
using Android.Widget;
using Xunit;

namespace IxveTor.Tests
{
	public class LauncherTests
	{
		[Fact]
		public void StartingTheAppShowsTheLauncherWithTheSavedProfiles()
		{
			using (var phone = new Phone())
			{
				// The folder is made by hand because Start has not run yet to create it.
				Directory.CreateDirectory(phone.ValreTra);
				File.WriteAllText(Path.Combine(phone.ValreTra, "Profiles.xml"),
					"<?xml version=\"1.0\"?><ArrayOfProfile>"
					+ "<Profile><FullName>Ana</FullName><LastName>Rivera</LastName></Profile>"
					+ "<Profile><FullName>Luis</FullName><LastName>Ortiz</LastName></Profile>"
					+ "</ArrayOfProfile>");

				phone.Start();

				Assert.IsType<Activity1>(phone.Current);
				Assert.Equal("Buscar perfil", phone.View<Button>("button4").Text);
				Assert.Equal(new[] { "Ana Rivera", "Luis Ortiz" }, phone.SpinnerItems("spinner1"));
			}
		}

		[Fact]
		public void FirstStartCreatesTheAppFolder()
		{
			using (var phone = new Phone())
			{
				phone.Start();

				Assert.IsType<Activity1>(phone.Current);
				Assert.True(Directory.Exists(phone.ValreTra));
				Assert.Empty(phone.SpinnerItems("spinner1"));
			}
		}
	}
}
