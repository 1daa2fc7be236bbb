/*
 * These tests check the math reader on the service's sample math book, fetched the way a user
 * fetches it. The constructor starts the service, looks up ana and downloads book index 2 of the
 * manager's grid, then opens the home screen's first book into the chapter list. Text reads a text
 * view by id, and Rows joins the trimmed visible texts of each list row with " | ".
 */
using System;
using System.Linq;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The math reader on the service's sample math book, downloaded and opened as a user does.</summary>
	public sealed class MathTests : IDisposable
	{
		readonly Phone phone = new Phone();

		public MathTests()
		{
			phone.StartPortal();
			// Index 2 is the third book of the grid.
			phone.LookUpAndDownload("ana", "secreto", 2);
			phone.OpenBook();
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>
		/// Gives null when the view is absent, which lets the tests assert on missing labels.
		/// </summary>
		string Text(string id) { return phone.View<TextView>(id)?.Text; }

		string[] Rows(string list)
		{
			// A row holding the texts "B" and "Decimales" as separate views would give "B |
			// Decimales".
			return phone.View<ListView>(list).Rows().Select(r => string.Join(" | ", DeviceHost.Visible(r).OfType<TextView>().Select(t => t.Text.Trim()))).ToArray();
		}

		[Fact]
		public void PagingStepsThroughAChapterAndRollsIntoTheNextAndBack()
		{
			// Topic 8 of the first chapter shows a title picture. The next three pages are a
			// second picture page, chapter 2's "Me preparo" page, and chapter 2's opener.
			phone.OpenTopic<ReadMathActivity>(0, 8);
			Assert.Equal(Resource.Drawable.EspOlimpiadasmatemáticas, phone.View<ImageView>("bookTitle").ImageResource);

			phone.Tap("flechaderecha");
			Assert.Equal(Resource.Drawable.EspRevistaMatemática, phone.View<ImageView>("bookTitle").ImageResource);
			phone.Tap("flechaderecha");
			Assert.Equal("2", Text("PreparoChapterNumber"));
			// The "Me preparo" page carries no title picture.
			Assert.Null(phone.View<ImageView>("bookTitle"));
			phone.Tap("flechaderecha");
			Assert.Equal("Geometría", Text("MainChapterLayoutChapterName"));
			Assert.Equal(new[] { "Me preparo para el capítulo", "Geometría" }, Rows("ChapterTopicsList"));

			// Two steps back return across the chapter boundary to the picture page, and a third
			// returns to the first one.
			phone.Tap("flechaizquierda");
			phone.Tap("flechaizquierda");
			Assert.Equal(Resource.Drawable.EspRevistaMatemática, phone.View<ImageView>("bookTitle").ImageResource);
			phone.Tap("flechaizquierda");
			Assert.Equal(Resource.Drawable.EspOlimpiadasmatemáticas, phone.View<ImageView>("bookTitle").ImageResource);
		}

		[Fact]
		public void TheOpenersTopicListJumpsToTheTopicsPage()
		{
			phone.OpenTopic<ReadMathActivity>(0, 1);
			Assert.Equal("1", Text("MainChapterLayoutChapterNumber"));
			Assert.Equal("Objetivo: leer, escribir y comparar fracciones y decimales", Text("MainChapterLayoutChapterObjective"));
			// The opener lists 10 topics, and row 3 is "B Decimales".
			Assert.Equal(10, Rows("ChapterTopicsList").Length);
			Assert.Equal("B Decimales", Rows("ChapterTopicsList")[3]);

			phone.Item("ChapterTopicsList", 3);

			Assert.Equal("B", Text("RegularTitleLetter"));
			Assert.Equal("Decimales", Text("RegularPageTitle"));
			// Choosing a row replaces the opener with that topic's page, so the list is gone.
			Assert.Null(phone.View<ListView>("ChapterTopicsList"));
		}

		[Fact]
		public void AContentPageWithoutPicturesIsShownToo()
		{
			// Edits the chapter file already on the phone, emptying the image list of the fourth
			// Page (ElementAt(3)). That is the page topic 3 opens.
			string chapter = System.IO.Path.Combine(phone.ValreTra, "Books/XML/Matematicas/G5/Esp/Texto/Libro/01.xml");
			var xml = System.Xml.Linq.XDocument.Load(chapter);
			xml.Root.Elements("Page").ElementAt(3).Element("PageImageContentList").RemoveNodes();
			xml.Save(chapter);

			phone.OpenTopic<ReadMathActivity>(0, 3);

			Assert.Equal("Decimales", Text("RegularPageTitle"));
			Assert.Empty(DeviceHost.Visible(phone.View<LinearLayout>("ImageLayoutRegular")).OfType<ImageView>());
		}

		[Fact]
		public void TheLeftColumnOffersTheButtonsOfThePagesSpecialBoxes()
		{
			phone.OpenTopic<ReadMathActivity>(0, 2);
			string[] buttons = { "VocabBtn", "HistoryBtn", "RembBtn", "DYKBtn", "ThinkBtn", "ToDoBtn" };
			// Topic 2's page offers all six box buttons.
			Assert.All(buttons, b => Assert.NotNull(phone.View<Button>(b)));
			phone.Tap("DYKBtn");
			phone.Tap("ToDoBtn");
			// The pictures come from the chapter's asset folder "1".
			Assert.EndsWith("/1/sabias.png", phone.View<ImageView>("DYKImageView").ImageBitmap.Path);
			Assert.EndsWith("/1/parahacer.png", phone.View<ImageView>("ToDoImageView").ImageBitmap.Path);

			// flechaonbook hides the left column and flechaclosedbook shows it again.
			phone.Tap("flechaonbook");
			Assert.Null(phone.View<Button>("VocabBtn"));
			phone.Tap("flechaclosedbook");

			phone.Tap("flechaderecha");
			// The next page offers only vocabulary and remember, and the pictures opened on the
			// page before are gone.
			Assert.Equal(new[] { "VocabBtn", "RembBtn" }, buttons.Where(b => phone.View<Button>(b) != null));
			Assert.Null(phone.View<ImageView>("DYKImageView"));
			Assert.Null(phone.View<ImageView>("ToDoImageView"));
		}

		[Fact]
		public void AnEmailFromTheFlyOutReopensThePageRead()
		{
			phone.OpenTopic<ReadMathActivity>(0, 0);
			// Four steps forward from topic 0, so the email must reopen on that later page, not on
			// the topic first opened.
			for (int page = 0; page < 4; page++)
				phone.Tap("flechaderecha");
			DeviceHost.Home();
			phone.Tap("emailFind");

			Assert.Single(DeviceHost.SentIntents);
			Assert.Equal("Haz un dibujo", Text("ProblemsolvingPageTitle"));
		}

		[Fact]
		public void AVocabularyWordOpensItsDialogWithItsGlossaryPicture()
		{
			phone.OpenTopic<ReadMathActivity>(0, 2);
			phone.Tap("VocabBtn");
			Assert.Equal(new[] { "fraccion", "numerador" }, Rows("LeftListView"));

			// Row 1 is "numerador". Its dialog takes the word as title and shows the glossary
			// picture from chapter 1's Intro/Glossary assets.
			phone.Item("LeftListView", 1);

			Assert.Equal("numerador", phone.Dialog.Title);
			Assert.EndsWith("/Books/Assets/Matematicas/G5/Esp/Texto/Libro/1/Intro/Glossary/numerador.png",
				phone.Dialog.View.FindViewById<ImageView>(Resource.Id.glossaryImage).ImageBitmap.Path);
			phone.Press("OK");
			// Pressing OK closes the dialog and leaves none open.
			Assert.Null(DeviceHost.OpenDialog);
		}
	}
}
