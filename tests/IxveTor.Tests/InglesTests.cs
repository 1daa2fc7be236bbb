/*
 * Tests the English reader. Each test calls Open with a folder path, which copies the sample book
 * there and stores a profile whose single book points at that path. Open then enters the profile
 * and opens a topic from the chapter list. Student and Teacher hold the same files: the Teacher
 * path brings in btnMaestroEsp and the guide panel, and the Student path has no such button. Title
 * reads the page heading that most assertions check after paging or tapping.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The English reader on the service stand-in's sample book ingles5, downloaded to a saved
	/// profile and opened from the home screen's book list and the chapter list.</summary>
	public sealed class InglesTests : IDisposable
	{
		const string Student = "Books/XML/Ingles/G5/Ing/Texto/Libro/";
		const string Teacher = "Books/XML/Recursos para el docente/Ingles/G5/Ing/Libro/";
		readonly Phone phone = new Phone();

		public void Dispose() { phone.Dispose(); }

		/// <summary>Puts the sample book's files at that location, saves a profile holding it, enters
		/// the profile and opens the topic from the chapter list.</summary>
		void Open(string location, int chapter, int topic)
		{
			phone.PutBook("ingles5", location);
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", Avatar = "3", Grade = 5, ParentType = 1, SchoolCity = 1, Gender = "F" };
			profile.lstMyBookMetadata.Add(new BookMetadata("978-6", "English 5", "", "English", "ms-appdata:///local/" + location, "", Phone.SampleChapters("ingles5"), 6, "Libro"));
			phone.Enter(profile);
			phone.OpenBook();
			phone.OpenTopic<Ingles>(chapter, topic);
		}

		string Title { get { return phone.View<TextView>("textTitles").Text; } }

		[Fact]
		public void PagingGoesOnIntoTheNextChapterAndBackToThePreviousOnesLastPage()
		{
			Open(Student, 0, 0);
			Assert.Equal("A. The lion and the mouse", Title);
			Assert.Null(phone.View<View>("btnMaestroEsp"));

			phone.Tap("btnNext");
			Assert.Equal("B. The verb to be", Title);
			// Paging also shows a "Next 2" toast, which is checked along with the title.
			Assert.Contains("Next 2", DeviceHost.Toasts);
			phone.Tap("btnNext");
			// The second Next crosses into chapter 2's first page. The third leaves that page
			// unchanged.
			Assert.Equal("A. My family", Title);
			Assert.Equal(new[] { "My, your, his, her", "This is my mother. That is her brother." }, phone.Texts("ContentLayout"));
			phone.Tap("btnNext");
			Assert.Equal("A. My family", Title);

			// Back from chapter 2's first page returns to chapter 1's last page, "B.", not its
			// first.
			phone.Tap("btnBack");
			Assert.Equal("B. The verb to be", Title);
			phone.Tap("btnBack");
			Assert.Equal("A. The lion and the mouse", Title);
		}

		[Fact]
		public void TheSectionButtonsShowThePagesBoxes()
		{
			Open(Student, 0, 0);
			Assert.Equal(new[] { "Literature", "References", "Cultural Awareness", "FYI", "Glosary" },
				new[] { "btn1", "btn2", "btn3", "btn4", "btn5" }.Select(b => phone.View<Button>(b).Text));

			phone.Tap("btn1");
			Assert.Equal("A fable is a short story with a lesson.", phone.View<TextView>("litBox").Text);
			phone.Tap("btn5");
			Assert.Equal("roar: the loud sound a lion makes\nnet: a trap made of rope", phone.View<TextView>("glosaryBox").Text.TrimEnd());
			// A second tap on btn1 closes the box it opened.
			phone.Tap("btn1");
			Assert.Null(phone.View<View>("litBox"));

			phone.Tap("btnNext");
			// The second page has no btn4, and its btn3 and btn2 fill layout1 instead of a named
			// box.
			Assert.Null(phone.View<View>("btn4"));
			phone.Tap("btn3");
			Assert.Equal(new[] { "Practice", "Write three sentences with am, is and are." }, phone.Texts("layout1"));
			phone.Tap("btn2");
			Assert.Equal(new[] { "Short forms", "I'm, you're, he's, she's." }, phone.Texts("layout1"));
		}

		[Fact]
		public void EachBoxButtonOpensItsBoxAtTheFirstTap()
		{
			Open(Student, 0, 0);
			phone.Tap("btn1");
			// Each box opens at its first tap, and opening a second box leaves the first in place.
			phone.Tap("btn2");
			Assert.Equal("A fable is a short story with a lesson.", phone.View<TextView>("litBox").Text);
			Assert.Equal("Aesop, Fables.", phone.View<TextView>("refBox").Text);

			phone.Tap("btn5");
			// After paging away and back, btn5 opens the glossary at one tap, so the toggle does
			// not keep its open state across the page change.
			phone.Tap("btnNext");
			phone.Tap("btnBack");
			phone.Tap("btn5");
			Assert.NotNull(phone.View<View>("glosaryBox"));
		}

		[Fact]
		public void ANewPageShowsNoBoxOfThePageBefore()
		{
			Open(Student, 0, 0);
			phone.Tap("btn1");
			phone.Tap("btn5");
			phone.Tap("btnNext");
			Assert.Null(phone.View<View>("litBox"));
			Assert.Null(phone.View<View>("glosaryBox"));

			// layout1 is cleared both when moving on to the next chapter and when coming back two
			// pages.
			phone.Tap("btn2");
			phone.Tap("btnNext");
			Assert.Equal("A. My family", Title);
			Assert.Empty(phone.Texts("layout1"));
			phone.Tap("btnBack");
			phone.Tap("btnBack");
			Assert.Equal("A. The lion and the mouse", Title);
			Assert.Empty(phone.Texts("layout1"));
		}

		[Fact]
		public void TheSpecialBoxTogglesAlsoWhenThePageIsShownAgain()
		{
			Open(Student, 0, 0);

			// btn6 swaps the page content for the special text, and a second tap restores the page
			// text.
			phone.Tap("btn6");
			Assert.Equal(new[] { "Think: who helps whom in the story?" }, phone.Texts("ContentLayout"));
			phone.Tap("btn6");
			Assert.Equal("The lion and the mouse", phone.Texts("ContentLayout")[0]);

			phone.Tap("btnNext");
			Assert.Null(phone.View<View>("btn6"));
			// Back on the first page, one tap on btn6 shows the special text again, so its toggle
			// restarts when the page is shown again.
			phone.Tap("btnBack");
			phone.Tap("btn6");
			Assert.Equal(new[] { "Think: who helps whom in the story?" }, phone.Texts("ContentLayout"));
		}

		[Fact]
		public void TheMenuSendsAnEmailReopeningThePageAndLeavesToTheChapterList()
		{
			Open(Student, 0, 0);
			phone.Tap("btnNext");
			// btEmail cannot be found before the flyout is opened.
			Assert.Null(phone.View<View>("btEmail"));

			DeviceHost.Home();
			phone.Tap("btListen");
			Assert.Contains("Coming Soon", DeviceHost.Toasts);
			var reader = phone.Current;
			phone.Tap("btEmail");

			Intent email = Assert.Single(DeviceHost.SentIntents);
			Assert.Equal(Intent.ActionSend, email.Action);
			Assert.Equal("message/rfc822", email.Type);
			// Emailing restarts the reader: a new Ingles instance becomes current and reopens the
			// page that was shown.
			Assert.NotSame(reader, Assert.IsType<Ingles>(phone.Current));
			Assert.Equal("B. The verb to be", Title);

			DeviceHost.Home();
			phone.Tap("BackButton");
			Assert.IsType<ChapterListActivity>(phone.Current);
		}

		[Fact]
		public void TheTeachersEditionShowsTheGuidesSectionsOfThePage()
		{
			Open(Teacher, 0, 0);
			// The guide panel stays hidden until btnMaestroEsp is tapped. Its sections follow the
			// page: two sections on the first page, one on the second.
			Assert.Null(phone.View<View>("guiasmaestro"));

			phone.Tap("btnMaestroEsp");
			Assert.Equal(new[] { "Guía de Maestro", "Before reading", "While reading" }, phone.Texts("guiasmaestro"));
			phone.Tap("InitialBtn");
			Assert.Equal("Ask what a fable is.", phone.View<TextView>("InitialTxt").Text);

			phone.Tap("cerrarguia");
			Assert.Null(phone.View<View>("guiasmaestro"));
			phone.Tap("btnNext");
			phone.Tap("btnMaestroEsp");
			Assert.Equal(new[] { "Guía de Maestro", "Warm up" }, phone.Texts("guiasmaestro"));
		}
	}
}
