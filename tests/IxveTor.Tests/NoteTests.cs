/*
 * Checks the notes page of a profile holding three notes, whose IDs are taken from the list count
 * as each is added. SavedNotes reads back the single saved profile and formats each note as "ID
 * title: text", so assertions see both content and numbering after an edit or a delete. Tests
 * reach the page either from a home list row or from the notes button.
 */
using System;
using System.Linq;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The notes page of a saved profile with three notes, opened from the home screen.</summary>
	public sealed class NoteTests : IDisposable
	{
		readonly Phone phone = new Phone();

		public NoteTests()
		{
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", Avatar = "1" };
			// IDs follow insertion order: 0 Repaso, 1 Células, 2 Tejidos.
			foreach (var (title, text) in new[] { ("Repaso", "Los seres vivos"), ("Células", "La célula"), ("Tejidos", "Forman órganos") })
				profile.lstMyAnnotations.Add(new Annotation(profile.lstMyAnnotations.Count, text, title, "Ciencias 5", "978-1", 1, 1, "", "A"));
			phone.Enter(profile);
		}

		public void Dispose() { phone.Dispose(); }

		string[] SavedNotes() { return Assert.Single(phone.SavedProfiles()).lstMyAnnotations.Select(a => a.ID + " " + a.NoteTitle + ": " + a.Content).ToArray(); }

		void OpenFromHome(int row)
		{
			phone.Item("listView4", row);
			Assert.IsType<NotePageActivity>(phone.Current);
		}

		[Fact]
		public void EditingTheShownNoteSavesItsTitleAndText()
		{
			OpenFromHome(1);
			phone.Tap("EditNoteIcon");
			Assert.Equal("La célula", phone.View<EditText>("EditTextNota").Text);
			phone.Type("EditTituloNota", "La célula");
			phone.Type("EditTextNota", "Unidad de la vida");
			phone.Tap("SaveIcon");

			Assert.Equal("Anotacion editada", phone.Dialog.Message);
			// Only note 1 changes. Its ID and the other two notes stay as they were.
			Assert.Equal(new[] { "0 Repaso: Los seres vivos", "1 La célula: Unidad de la vida", "2 Tejidos: Forman órganos" }, SavedNotes());
			phone.Press("OK");
			Assert.Equal("Unidad de la vida", phone.View<TextView>("notaTextView").Text);
		}

		[Fact]
		public void AnEmptyFieldIsRefusedAndCancelDropsTheEdit()
		{
			OpenFromHome(1);
			// Tapping the title view enters edit mode, as the edit icon does.
			phone.Tap("tituloNotaView");
			phone.Type("EditTituloNota", "");
			phone.Tap("SaveIcon");

			Assert.Equal("no se pueden dejar espacios en blanco", phone.Dialog.Message);
			phone.Press("OK");
			phone.Tap("CancelIcon");
			// Cancel restores the stored title, and the saved note is unchanged.
			Assert.Equal("Células", phone.View<TextView>("tituloNotaView").Text);
			Assert.Equal("1 Células: La célula", SavedNotes()[1]);
		}

		[Fact]
		public void DeletingRenumbersTheNotesSoTheNextDeleteTakesTheTappedOne()
		{
			phone.Tap("imgBtnNotePage");
			phone.View<ListView>("noteslist").PerformItemClick(0);
			phone.Tap("DeleteNoteIcon");
			phone.Press("Si");

			// After note 0 is deleted, the rest are renumbered 0 and 1 and the title view resets.
			// Tapping row 1 then deletes Tejidos, which now has ID 1.
			Assert.Equal(new[] { "0 Células: La célula", "1 Tejidos: Forman órganos" }, SavedNotes());
			Assert.Equal("Titulo", phone.View<TextView>("tituloNotaView").Text);
			phone.View<ListView>("noteslist").PerformItemClick(1);
			phone.Tap("DeleteNoteIcon");
			phone.Press("Si");
			Assert.Equal(new[] { "0 Células: La célula" }, SavedNotes());
		}

		[Fact]
		public void ASecondDeleteWithNoNoteChosenRemovesNothing()
		{
			phone.Tap("imgBtnNotePage");
			phone.View<ListView>("noteslist").PerformItemClick(0);
			phone.Tap("DeleteNoteIcon");
			phone.Press("Si");
			// No note is chosen after the first delete, so this delete leaves two notes.
			phone.Tap("DeleteNoteIcon");
			phone.Press("Si");

			Assert.Equal(new[] { "0 Células: La célula", "1 Tejidos: Forman órganos" }, SavedNotes());
		}

		[Fact]
		public void TheOptionsItemReturnsToTheHomeScreen()
		{
			phone.Tap("bttnNotes");
			DeviceHost.Home();
			// RunPending lets the queued navigation finish before the current screen is checked.
			DeviceHost.RunPending();
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
		}
	}
}
