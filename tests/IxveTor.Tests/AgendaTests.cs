using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The agenda of a saved profile with three events, reached from the home screen.</summary>
	public sealed class AgendaTests : IDisposable
	{
		readonly Phone phone = new Phone();
		/// <summary>
		/// Dates are built from today because a start already past is refused, as the second test
		/// shows.
		/// </summary>
		readonly DateTime tomorrow = DateTime.Today.AddDays(1);

		public AgendaTests()
		{
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", Avatar = "3" };
			// IDs run 0 to 2 in list order; event 1 is all-day with end date "-", which the
			// all-day test expects to be kept.
			profile.lstMyAgenda.Add(new Agenda(0, "Examen", "Capítulo 1", "Ciencias", "3/10/2026 8:00 AM", "3/10/2026 9:00 AM", "Salón 4", false));
			profile.lstMyAgenda.Add(new Agenda(1, "Excursión", "Museo", "EstudiosSociales", "4/10/2026", "-", "Centro", true));
			profile.lstMyAgenda.Add(new Agenda(2, "Dictado", "Lección 3", "Espanol", "5/10/2026 10:00 AM", "5/10/2026 11:00 AM", "Salón 2", false));
			phone.Enter(profile);
			phone.Tap("bttnCalendar");
		}

		public void Dispose() { phone.Dispose(); }

		List<Agenda> Saved() { return phone.SavedProfiles().Single().lstMyAgenda.ToList(); }

		/// <summary>
		/// The button is tapped before and after the pickers are set; the date picker takes a
		/// 0-based month, hence when.Month - 1.
		/// </summary>
		void Pick(string button, string datePicker, string timePicker, DateTime when)
		{
			phone.Tap(button);
			phone.View<DatePicker>(datePicker).UpdateDate(when.Year, when.Month - 1, when.Day);
			var time = phone.View<TimePicker>(timePicker);
			time.CurrentHour = new Java.Lang.Integer(when.Hour);
			time.CurrentMinute = new Java.Lang.Integer(when.Minute);
			phone.Tap(button);
		}

		[Fact]
		public void AddingAnEventSavesItAtTheEndOfTheProfilesAgenda()
		{
			phone.Tap("addAgendaEvent");
			phone.Type("EditTituloEventos", "Feria");
			phone.Type("EditarInfo", "Proyecto");
			phone.Type("EditLugar", "Patio");
			// Position 5 is saved as "Ciencias", as asserted below.
			phone.View<Spinner>("spinClase").SetSelection(5);
			Pick("btnStartDate", "myDate", "timePicker1", tomorrow.AddHours(14).AddMinutes(5));
			Pick("btnEndDate", "EndDatePicker", "timePicker2", tomorrow.AddHours(15));
			phone.Tap("savebtn");

			Assert.Equal("Evento grabado", phone.Dialog.Message);
			Agenda added = Saved()[3];
			Assert.Equal(3, added.ID);
			Assert.Equal(("Feria", "Proyecto", "Patio", "Ciencias", false), (added.Subject, added.Content, added.Place, added.RelatedCourse, added.AllDay));
			string[] months = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
			// Expected form: day, "/ ", Spanish month name, "/ ", year, two spaces, then a 12-hour
			// time, so 14:05 reads "2:05 PM".
			string day = tomorrow.Day + "/ " + months[tomorrow.Month - 1] + "/ " + tomorrow.Year;
			Assert.Equal(day + "  2:05 PM", added.StartDate);
			Assert.Equal(day + "  3:00 PM", added.EndDate);
		}

		[Fact]
		public void AnEventIsNotAddedWithMissingFieldsOrBadDates()
		{
			phone.Tap("addAgendaEvent");
			phone.Tap("savebtn");
			// An empty form names every missing field in one message, in this order.
			Assert.Equal("Faltan los siguientes campos:\n\nTitulo\nDescripcion\nNo se ha elegido la clase\nFecha de Inicio\nFecha Final\nLugar", phone.Dialog.Message);
			phone.Press("OK");

			// A start an hour before now is refused and leaves the start field empty.
			Pick("btnStartDate", "myDate", "timePicker1", DateTime.Now.AddHours(-1));
			Assert.Equal("Faltan los siguientes campos:\n\nFecha de inicio no es Valida", phone.Dialog.Message);
			phone.Press("OK");
			Assert.Equal("", phone.View<TextView>("EditDateStart").Text);

			phone.Type("EditTituloEventos", "Feria");
			phone.Type("EditarInfo", "Proyecto");
			phone.Type("EditLugar", "Patio");
			phone.View<Spinner>("spinClase").SetSelection(1);
			// Only the date picker is set before the tap, so the start is tomorrow and an end of
			// today falls before it.
			phone.View<DatePicker>("myDate").UpdateDate(tomorrow.Year, tomorrow.Month - 1, tomorrow.Day);
			phone.Tap("btnStartDate");
			Pick("btnEndDate", "EndDatePicker", "timePicker2", DateTime.Today);
			phone.Tap("savebtn");
			Assert.Equal("Faltan los siguientes campos:\n\nFecha final no es valida", phone.Dialog.Message);
			// None of the refused tries adds an event.
			Assert.Equal(3, Saved().Count);
		}

		[Fact]
		public void EditingTheShownEventChangesItInPlace()
		{
			phone.View<ListView>("agendaTitlelist").PerformItemClick(2);
			Assert.Equal(("Dictado", "Espanol", "Salón 2", "Lección 3"), (phone.View<TextView>("MainTitleEvent").Text, phone.View<TextView>("Clase").Text, phone.View<TextView>("Lugar").Text, phone.View<TextView>("Information").Text));
			phone.Tap("EditButton");
			Assert.Equal("Dictado", phone.View<EditText>("EditTituloEventos").Text);
			phone.Type("EditLugar", "Biblioteca");
			// Position 2 is saved as "English".
			phone.View<Spinner>("spinClase").SetSelection(2);
			phone.Tap("savebtn");

			Assert.Equal("Evento Editado", phone.Dialog.Message);
			List<Agenda> saved = Saved();
			Assert.Equal(3, saved.Count);
			Assert.Equal(("Dictado", "Biblioteca", "English", "5/10/2026 10:00 AM"), (saved[2].Subject, saved[2].Place, saved[2].RelatedCourse, saved[2].StartDate));
			// Event 0 keeps its place, so only the edited event changed.
			Assert.Equal("Salón 4", saved[0].Place);
		}

		[Fact]
		public void AnAllDayEventOpenedFromHomeStaysAllDayOnAnEdit()
		{
			// Back returns to the home screen, whose listView2 lists the events; row 1 is the
			// all-day one.
			DeviceHost.Back();
			phone.Item("listView2", 1);
			Assert.True(phone.View<CheckBox>("checkBox").Checked);
			phone.Tap("EditButton");
			phone.Type("EditLugar", "Parque");
			phone.Tap("savebtn");

			Agenda saved = Saved()[1];
			Assert.Equal(("Parque", true, "-"), (saved.Place, saved.AllDay, saved.EndDate));
		}

		[Fact]
		public void DeletingTheEventOpenedFromHomeRenumbersTheRest()
		{
			DeviceHost.Back();
			phone.Item("listView2", 1);
			phone.Tap("delBtn");
			phone.Press("Si");

			List<Agenda> saved = Saved();
			Assert.Equal(new[] { "Examen", "Dictado" }, saved.Select(a => a.Subject));
			// The remaining IDs are renumbered from 0 after the delete.
			Assert.Equal(new[] { 0, 1 }, saved.Select(a => a.ID));
			DeviceHost.Home();
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
			Assert.Equal(2, phone.View<ListView>("listView2").Rows().Count());
		}
	}
}
