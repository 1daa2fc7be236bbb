/*
 * Exercises the tasks screen on a profile saved with two tasks: adding, validating, editing and
 * deleting. Results are checked both on screen and in the Profiles.xml the app writes. The
 * constructor enters the profile and opens the tasks screen, so every test starts there. PickDue
 * drives the date and time pickers that the StartDate control opens and confirms.
 */
using System;
using System.Linq;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The tasks screen of a saved profile with two tasks, opened from the home screen.</summary>
	public sealed class TaskTests : IDisposable
	{
		readonly Phone phone = new Phone();
		/// <summary>
		/// Due dates use next year so they stay in the future on any run day, since a past date is
		/// refused.
		/// </summary>
		readonly int nextYear = DateTime.Today.Year + 1;

		public TaskTests()
		{
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", LastName = "Ruiz", Avatar = "3", Grade = 5 };
			profile.lstMyAssignments.Add(new Assignment(0, "Ensayo", "Ensayo", "Mi familia", "Espanol", "3/ Marzo/ 2030  1:05 PM", "Media"));
			profile.lstMyAssignments.Add(new Assignment(1, "Examen", "Examen", "Capitulo 2", "Ciencias", "10/ Mayo/ 2030  8:00 AM", "Alta"));
			phone.Enter(profile);
			phone.Tap("bttnTasks");
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>
		/// Reads back the only saved profile's tasks from Profiles.xml.
		/// </summary>
		Assignment[] Saved() { return phone.SavedProfiles().Single().lstMyAssignments.ToArray(); }

		/// <summary>
		/// The first StartDate tap opens the pickers and the second confirms them. DatePicker
		/// months are zero-based, so March (3) is passed as 2.
		/// </summary>
		void PickDue(DateTime day, int hour, int minute)
		{
			phone.Tap("StartDate");
			phone.View<DatePicker>("Datepicker").UpdateDate(day.Year, day.Month - 1, day.Day);
			phone.View<TimePicker>("Timepicker").CurrentHour = new Java.Lang.Integer(hour);
			phone.View<TimePicker>("Timepicker").CurrentMinute = new Java.Lang.Integer(minute);
			phone.Tap("StartDate");
		}

		[Fact]
		public void AddingATaskSavesItAfterTheOthers()
		{
			phone.Tap("AddTask");
			phone.Type("editTaskName", "Informe");
			phone.Type("editTaskDescription", "Las plantas");
			// Spinner positions 3, 2 and 1 come out as Mathematicas, Informe Escrito and Baja.
			// Position 0 holds a placeholder, which counts as not chosen.
			phone.View<Spinner>("spinclases").SetSelection(3);
			phone.View<Spinner>("spincategories").SetSelection(2);
			phone.View<Spinner>("spinpriority").SetSelection(1);
			// 13:05 is saved as "1:05 PM", in the same day/ month/ year form as the seeded tasks.
			PickDue(new DateTime(nextYear, 3, 3), 13, 5);
			phone.Tap("Save_Image");

			Assert.Equal("Evento grabado", phone.Dialog.Message);
			phone.Press("OK");
			// The new task is appended at index 2, and its ID equals the number of tasks before
			// it.
			Assignment added = Saved()[2];
			Assert.Equal(new object[] { 2, "Informe", "Las plantas", "Mathematicas", "Informe Escrito", "Baja", "3/ Marzo/ " + nextYear + "  1:05 PM" },
				new object[] { added.ID, added.Title, added.Content, added.RelatedCourse, added.Category, added.Priority, added.DueDate });
			Assert.Equal(3, phone.View<ListView>("TaskList").Adapter.Count);
		}

		[Fact]
		public void AnEmptyFormNamesEveryMissingFieldAndSavesNothing()
		{
			phone.Tap("AddTask");
			phone.Tap("Save_Image");

			// Each missing field is listed on its own line, in form order.
			Assert.Equal("Faltan los siguientes campos:\n\nTitulo\nDescripcion\nNo se ha elegido la clase\nNo se ha elegido la categoria"
				+ "\nNo se ha elegido la prioridad\nFecha de Inicio", phone.Dialog.Message);
			phone.Press("OK");
			Assert.Equal(2, Saved().Length);
			// The form stays open after the refusal, and nothing is written.
			Assert.Equal(ViewStates.Visible, phone.View<EditText>("editTaskName").Visibility);
		}

		[Fact]
		public void ASecondNewTaskStartsFromThePlaceholdersAndNeedsItsOwnPicks()
		{
			phone.Tap("AddTask");
			phone.Type("editTaskName", "Informe");
			phone.Type("editTaskDescription", "Las plantas");
			phone.View<Spinner>("spinclases").SetSelection(3);
			phone.View<Spinner>("spincategories").SetSelection(2);
			phone.View<Spinner>("spinpriority").SetSelection(1);
			PickDue(new DateTime(nextYear, 3, 3), 13, 5);
			phone.Tap("Save_Image");
			phone.Press("OK");

			phone.Tap("AddTask");
			// After a save, the spinners reset to their placeholders. Texts and date entered anew
			// don't satisfy the three spinner checks.
			Assert.Equal("Clase", phone.View<Spinner>("spinclases").SelectedItem.ToString());
			phone.Type("editTaskName", "Mapa");
			phone.Type("editTaskDescription", "Los ríos");
			PickDue(new DateTime(nextYear, 4, 4), 9, 0);
			phone.Tap("Save_Image");

			Assert.Equal("Faltan los siguientes campos:\n\nNo se ha elegido la clase\nNo se ha elegido la categoria\nNo se ha elegido la prioridad", phone.Dialog.Message);
			Assert.Equal(3, Saved().Length);
		}

		[Fact]
		public void ADueDateInThePastIsRefused()
		{
			phone.Tap("AddTask");
			// A past date is refused when the picker is confirmed, before any save. The due text
			// stays empty and the picker stays open.
			PickDue(DateTime.Today.AddDays(-1), 8, 0);

			Assert.Equal("Faltan los siguientes campos:\n\nFecha no es Valida", phone.Dialog.Message);
			phone.Press("OK");
			Assert.Equal("", phone.View<TextView>("Duetxt").Text);
			Assert.Equal(ViewStates.Visible, phone.View<DatePicker>("Datepicker").Visibility);
		}

		[Fact]
		public void EditingATaskSavesItInPlace()
		{
			// Tapping row 1 shows its details, including the description.
			phone.View<ListView>("TaskList").PerformItemClick(1);
			Assert.Equal("Capitulo 2", phone.View<TextView>("TaskDescription").Text);
			phone.Tap("Edit_Image");
			Assert.Equal("Examen", phone.View<EditText>("editTaskName").Text);
			phone.Type("editTaskName", "Examen final");
			phone.View<Spinner>("spinclases").SetSelection(5);
			phone.View<Spinner>("spincategories").SetSelection(1);
			phone.View<Spinner>("spinpriority").SetSelection(2);
			phone.Tap("Save_Image");

			// The edited task keeps its place at index 1 instead of being appended.
			Assert.Equal("Evento Editado", phone.Dialog.Message);
			Assignment[] saved = Saved();
			Assert.Equal(new[] { "Ensayo", "Examen final" }, saved.Select(a => a.Title));
			Assert.Equal(new[] { "Capitulo 2", "Ciencias", "Examen", "Media", "10/ Mayo/ 2030  8:00 AM" },
				new[] { saved[1].Content, saved[1].RelatedCourse, saved[1].Category, saved[1].Priority, saved[1].DueDate });
		}

		[Fact]
		public void DeletingATaskRenumbersTheRestAndHomeShowsThem()
		{
			// Answering No keeps both tasks. Si deletes the selected one.
			phone.View<ListView>("TaskList").PerformItemClick(0);
			phone.Tap("Delete_Image");
			phone.Press("No");
			Assert.Equal(2, Saved().Length);

			phone.Tap("Delete_Image");
			phone.Press("Si");

			Assignment left = Assert.Single(Saved());
			// The remaining task is renumbered from ID 1 to 0, matching its new position.
			Assert.Equal((0, "Examen"), (left.ID, left.Title));
			DeviceHost.Home();
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
			// The home screen's listView3 lists the remaining tasks by title.
			View row = Assert.Single(phone.View<ListView>("listView3").Rows());
			Assert.Equal("Examen", row.FindViewById<TextView>(Resource.Id.lbltit).Text);
		}
	}
}
