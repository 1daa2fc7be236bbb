/*
 * Drives a single agenda screen that shows one event's details, switches into an add or edit form,
 * and writes changes back to the active profile's agenda list in Datamanager before saving
 * profiles to storage. The flags StartorEnd, IsEdit, decide and decide1 hold the screen's mode:
 * StartorEnd marks the form as open, IsEdit picks edit over add on save, and decide and decide1
 * turn each date button into an open-then-save toggle. AddEvent opens the form, CancelSelect
 * closes it and clears it, and SaveEvent or DeleteEvent change the list and then rebuild the list
 * adapter through ListReload. The start and end dates reach the list only as display strings; the
 * DateTime values my1 and my2 exist only to validate the order of the dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using IxveTor.Classes;
using LorraRio.Models;
using Android.Graphics;

namespace IxveTor.Activities
{
    [Activity(Label = "Agenda",Theme = "@style/myTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]            
    public class AgendaViewActivity : Activity
    {
		/// <summary>
		/// Start time, read when the start date is saved; its hour and minute are added to the
		/// picked date to build my1.
		/// </summary>
		private TimePicker StartTime;
		private TimePicker EndTime;
        /// <summary>
        /// my1 and my2 are the chosen start and end moments. They are set only when a date is saved
        /// through a picker, and SaveEvent compares them so the end is not before the start.
        /// </summary>
        private DateTime my1, my2;
        /// <summary>
        /// Earliest allowed start. It takes the clock time once, when the activity object is
        /// created, and is never refreshed afterwards.
        /// </summary>
        private DateTime Check = DateTime.Now;
        private DatePicker myDate;
        private DatePicker EndDatePicker;
        private EditText EditClase;
        private EditText EditTituloEventos;
        private EditText EditLugar;
        private EditText EditarInfo;

        /// <summary>
        /// Spanish month names. They are indexed directly by DatePicker.Month, which Android counts
        /// from 0, so Month 0 gives "Enero" and Month 11 gives "Diciembre".
        /// </summary>
        string[] strArrayMonths = { "Enero", "Febrero", "Marzo", "Abril", "Mayo",
                                      "Junio", "Julio", "Agosto", "Septiembre", "Octubre",
                                      "Noviembre", "Diciembre"};

        private TextView Lugar;
        private TextView Information;
        private TextView Clase;
        private ImageView cancelSelection;
        private ImageView EditButton;
        private ImageView SaveButton;
        private Button EndDatebtn;
        private ImageView DelBtn;
        /// <summary>
        /// Open/save toggles for the start (decide) and end (decide1) date buttons. When false, the
        /// next press shows the picker. When true, the next press reads the picker into the text
        /// field and hides it again.
        /// </summary>
        private bool decide, decide1;
        private Button StartDatebtn;

        private TextView StartDate, EndDate, MainTitleEvent;

        private CheckBox TodoDia;

        private TextView cancelbtntxt;
        private TextView grabarbtntxt;
        private TextView Editarbtnteext;
        private TextView borrarelevento;

        private ImageView addBtn;
        private Spinner spinme;
        /// <summary>
        /// True while the add/edit form is open. AgendaEvent_ItemClick ignores list taps while it
        /// is set, so the form's contents are not overwritten.
        /// </summary>
        private bool StartorEnd;

        /// <summary>
        /// Position of the selected event in lstMyAgenda. Editing indexes the list with it, and
        /// deleting removes at it, so it must match the event's position in the list.
        /// </summary>
        private int IDtoplay;
        /// <summary>
        /// Set by editEvent before the form opens. SaveEvent uses it to update the entry at
        /// IDtoplay instead of appending a new one, and CancelSelect and a finished edit clear it.
        /// </summary>
        private bool IsEdit;
        Agenda NewEvent;

        /// <summary>
        /// Guards the date click handlers so that AddEvent attaches them only once, even though the
        /// form can be opened many times.
        /// </summary>
        private bool StartDateBinded;

        /// <summary>
        /// Binds every view and fills the detail area from the intent when one was passed in. It
        /// then hides all form controls, loads the class spinner and the event list, and wires the
        /// buttons.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AgendaView);
			
			
            EditClase = FindViewById<EditText>(Resource.Id.EditClase);
            EditTituloEventos = FindViewById<EditText>(Resource.Id.EditTituloEventos);
            EditLugar = FindViewById<EditText>(Resource.Id.EditLugar);
            EditarInfo= FindViewById<EditText>(Resource.Id.EditarInfo);


            Lugar = FindViewById<TextView>(Resource.Id.Lugar);
            Information = FindViewById<TextView>(Resource.Id.Information);
            Clase = FindViewById<TextView>(Resource.Id.Clase);
            cancelSelection = FindViewById<ImageView>(Resource.Id.CancelSelection);
            cancelbtntxt = FindViewById<TextView>(Resource.Id.cancelbuttontext);
            grabarbtntxt = FindViewById<TextView>(Resource.Id.seaveEventbuttontxt);
            Editarbtnteext= FindViewById<TextView>(Resource.Id.EditarButontext);
            borrarelevento = FindViewById<TextView>(Resource.Id.deleteEventbuttontext);
            EditButton = FindViewById<ImageView>(Resource.Id.EditButton);
            SaveButton = FindViewById<ImageView>(Resource.Id.savebtn);
            StartDate = FindViewById<TextView>(Resource.Id.EditDateStart);
            EndDate = FindViewById<TextView>(Resource.Id.EditDateEnd);
            MainTitleEvent = FindViewById<TextView>(Resource.Id.MainTitleEvent);
            myDate = FindViewById<DatePicker>(Resource.Id.myDate);
            EndDatePicker = FindViewById<DatePicker>(Resource.Id.EndDatePicker);
            StartDatebtn = FindViewById<Button>(Resource.Id.btnStartDate);
            EndDatebtn = FindViewById<Button>(Resource.Id.btnEndDate);
            TodoDia = FindViewById<CheckBox>(Resource.Id.checkBox);
            StartTime = FindViewById<TimePicker>(Resource.Id.timePicker1);
            EndTime = FindViewById<TimePicker>(Resource.Id.timePicker2);
            DelBtn = FindViewById<ImageView>(Resource.Id.delBtn);
            spinme = FindViewById<Spinner>(Resource.Id.spinClase);

            // These extras describe an event that another screen chose. When the event is missing,
            // the details start empty.
            string TituloEvento = Intent.GetStringExtra("TituloEvento");
            string Information1 = Intent.GetStringExtra("Information");
            string clase1 = Intent.GetStringExtra("clase");
            string place = Intent.GetStringExtra("place");
            string startDate = Intent.GetStringExtra("startDate");
            string endDate = Intent.GetStringExtra("endDate");


            // The details are filled only when title, information and class are all present. Place
            // and the two dates may still be null here, and idEventSelect falls back to position
            // 0.
            if (TituloEvento != null && Information1 != null && clase1 != null)
            {
                Lugar.Text = place;
                Information.Text = Information1;
                Clase.Text = clase1;
                MainTitleEvent.Text = TituloEvento;
                DelBtn.Visibility = ViewStates.Visible;
                borrarelevento.Visibility = ViewStates.Visible;
                EditButton.Visibility = ViewStates.Visible;
                Editarbtnteext.Visibility = ViewStates.Visible;

                StartDate.Text = startDate;
                EndDate.Text = endDate;
                TodoDia.Checked = Intent.GetBooleanExtra("AllDay", false);
                IDtoplay = Intent.GetIntExtra("idEventSelect", 0);
            }
            else
            {
                // Without an incoming event, both the form fields and the display fields are reset
                // to their hints.
                Default_Text();
                defaultTextViews();
            }

            // "Clase" comes first as a placeholder. SaveEvent treats Clase.Text equal to "Clase"
            // as no class chosen.
            var strArrayGenres = new List<string>();

            strArrayGenres.Add("Clase");
            strArrayGenres.Add("Espanol");
            strArrayGenres.Add("English");
            strArrayGenres.Add("Mathematicas");
            strArrayGenres.Add("EstudiosSociales");
            strArrayGenres.Add("Ciencias");

            var dataAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem);
            dataAdapter.AddAll(strArrayGenres);
            spinme.Adapter = dataAdapter;


            // The screen starts in display mode. Every input control stays hidden until AddEvent
            // shows it.
            EditClase.Visibility = ViewStates.Gone;
            EditTituloEventos.Visibility = ViewStates.Gone;
            EditLugar.Visibility = ViewStates.Gone;
            EditarInfo.Visibility = ViewStates.Gone;
            myDate.Visibility = ViewStates.Gone;
            StartDatebtn.Visibility = ViewStates.Gone;
            EndDatebtn.Visibility = ViewStates.Gone;
            EndDatePicker.Visibility = ViewStates.Gone;
            StartTime.Visibility = ViewStates.Gone;
            EndTime.Visibility = ViewStates.Gone;
            spinme.Visibility = ViewStates.Gone;
            // Keeps the spinner from firing selections while the form is closed. AddEvent enables
            // it again.
            spinme.Enabled = false;

            var Myagenda = FindViewById<ListView>(Resource.Id.agendaTitlelist);
            Myagenda.Adapter = new AgendaListAdapter(this, Datamanager.ActiveProfile.lstMyAgenda);
            Myagenda.ItemClick += AgendaEvent_ItemClick;

            
            cancelSelection.Click += (c, d) => { CancelSelect(); };
            SaveButton.Click += (c, d) => { SaveEvent(); };

            addBtn = FindViewById<ImageView>(Resource.Id.addAgendaEvent);

            addBtn.Click += (c, d) =>
            {
                AddEvent();
            };

            DelBtn.Click += (c, d) =>
            {
                DeleteEvent();
            };

            EditButton.Click += (c, d) => { editEvent(); };
            
			
        }

        /// <summary>
        /// Copies the chosen spinner entry into the class text view, which is the value SaveEvent
        /// reads and stores as RelatedCourse.
        /// </summary>
        void spinme_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinnerme = (Spinner)sender;

            Clase.Text = spinnerme.SelectedItem.ToString();
        }



        //connects the event list based on the index of the event
        void AgendaEvent_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (StartorEnd == false)
            {
                DelBtn.Visibility = ViewStates.Visible;
                borrarelevento.Visibility = ViewStates.Visible;
                EditButton.Visibility = ViewStates.Visible;
                Editarbtnteext.Visibility = ViewStates.Visible;
                var myAgendaEvent = Datamanager.ActiveProfile.lstMyAgenda.ElementAt(e.Position);
                Lugar.Text = myAgendaEvent.Place;
                Information.Text = myAgendaEvent.Content;
                StartDate.Text = myAgendaEvent.StartDate;
                EndDate.Text = myAgendaEvent.EndDate;
                Clase.Text = myAgendaEvent.RelatedCourse;

                IDtoplay = myAgendaEvent.ID;
                MainTitleEvent.Text = myAgendaEvent.Subject;

                if (myAgendaEvent.AllDay == true)
                {
                    TodoDia.Checked = true;

                }
                else
                {
                    TodoDia.Checked = false;
                }
            }
        }

        /// <summary>
        /// Copies the shown title, place and description into the edit fields before AddEvent runs.
        /// The copy has to come first, and IsEdit has to be set first, because AddEvent clears the
        /// fields when IsEdit is false.
        /// </summary>
        private void editEvent()
        {
            TextToEdit();
            IsEdit = true;
            AddEvent();
        }

        /// <summary>
        /// End date button handler, acting as a two-step toggle on decide1. All-day events get the
        /// calendar view and a date-only string. Timed events also show the end TimePicker and set
        /// my2.
        /// </summary>
        private void DatesPickerEnd()
        {
			
            // All-day branch. my2 is left unchanged here, which is acceptable because SaveEvent
            // only compares my2 with my1 for timed events.
            if (TodoDia.Checked)
            {
                EndDatePicker.CalendarViewShown = true;
                if (decide1 == false)
                {
                    EndDatePicker.Visibility = ViewStates.Visible;
                    decide1 = true;
                    EndDatebtn.Text = "Save Date";

                }
                else
                {

                    int day = EndDatePicker.DayOfMonth;
                    int monthStr = (EndDatePicker.Month);
                    int year = EndDatePicker.Year;
                    // Builds a date-only string. Day 7 with Month 2 gives "7/ Marzo/ " followed by
                    // the year.
                    EndDate.Text = (day.ToString() + "/ " + strArrayMonths[monthStr] + "/ " + year.ToString()); 
                    decide1 = false;
                    EndDatePicker.Visibility = ViewStates.Gone;

                    EndDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
                    EndDate.SetTextColor(Color.ParseColor("#8C8C8C"));

                    EndDatebtn.Text = "Change Date";
                }
				
				
            }
            else
            {
                EndDatePicker.CalendarViewShown = false;
                if (decide1 == false)
                {
                    EndDatePicker.Visibility = ViewStates.Visible;
                    EndTime.Visibility = ViewStates.Visible;
                    decide1 = true;
                    EndDatebtn.Text = "Save Date";
                }
                else
                {
                    // Adds the end time picker's hour and minute to the picked date, so SaveEvent
                    // can compare it with my1.
                    my2 = EndDatePicker.DateTime.AddHours(double.Parse(EndTime.CurrentHour.ToString())).
                                                    AddMinutes(double.Parse(EndTime.CurrentMinute.ToString()));

                    decide1 = false;
                    int day = EndDatePicker.DayOfMonth;
                    int monthStr = (EndDatePicker.Month);
                    int year = EndDatePicker.Year;

                   
                    int minutes = int.Parse(EndTime.CurrentMinute.ToString());
                    int hour = int.Parse(EndTime.CurrentHour.ToString());
                    string meridiem;

                    // Converts the 24-hour value to 12-hour form. 0 becomes 12 AM, 12 stays 12 PM,
                    // and 13 becomes 1 PM.
                    if (hour >= 12)
                    {
                        if (hour > 12) hour -= 12;
                        meridiem = "PM";
                    }
                    else
                    {
                        if (hour == 0) hour = 12;
                        meridiem = "AM";
                    }

                    string minutesSt;
                    // Pads minutes to two digits, so 5 shows as "05".
                    if (minutes < 10)
                    {
                        minutesSt = "0" + minutes;
                    }
                    else
                    {
                        minutesSt = minutes.ToString();
                    }

                    // For example, the 7th of month index 2 at 13:05 shows as "7/ Marzo/ " plus
                    // the year, then "  1:05 PM".
                    EndDate.Text = (day.ToString() + "/ " + strArrayMonths[monthStr] + "/ " + year.ToString() + "  " + hour.ToString() + ":" + minutesSt + " " + meridiem);


                    EndDatePicker.Visibility = ViewStates.Gone;
                    EndTime.Visibility = ViewStates.Gone;

                    EndDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
                    EndDate.SetTextColor(Color.ParseColor("#8C8C8C"));
                    EndDatebtn.Text = "Change Date";
                }

            }

        }

        /// <summary>
        /// Start date button handler, mirroring DatesPickerEnd on the decide flag. It also refuses
        /// a start earlier than Check: an alert is shown and the picker stays open.
        /// </summary>
        private void DatesPicker()
        {

            string meridiem = string.Empty;
            if (TodoDia.Checked)
            {
                myDate.CalendarViewShown = true;
                if (decide == false)
                {

                    myDate.Visibility = ViewStates.Visible;
                    decide = true;
                    StartDatebtn.Text = "Save Date";
                }
                else
                {
                    // In all-day mode the hidden start TimePicker's hour and minute are still
                    // added, plus 59 seconds, before the start is compared with Check.
                    my1 = myDate.DateTime.AddHours(double.Parse(StartTime.CurrentHour.ToString())).
                                                    AddMinutes(double.Parse(StartTime.CurrentMinute.ToString())).AddSeconds(59);

                    // A start before Check leaves decide true and the picker visible, so the user
                    // can pick again and press the button again.
                    if (my1 < Check)
                    {
                        string _missingfields = string.Empty;

                        var alert = new AlertDialog.Builder(this);

                        var a = alert.Create();

                        _missingfields += "\nFecha de inicio no es Valida";
                        a.SetMessage("Faltan los siguientes campos:\n" + _missingfields);
                        a.SetButton("OK", (s, e) =>
                        {
                            Console.WriteLine("missing fields");
                        });
                        a.Show();
                    }
                    else
                    {
                        // On success, the date-only string is shown, the picker closes, and the
                        // button label changes to "Change Date".
                        decide = false;
                        int day = myDate.DayOfMonth;
                        int monthStr = (myDate.Month);
                        int year = myDate.Year;


                        StartDate.Text = (day.ToString() + "/ " + strArrayMonths[monthStr] + "/ " + year.ToString());
                        decide = false;

                        myDate.Visibility = ViewStates.Gone;
                        StartTime.Visibility = ViewStates.Gone;

                        StartDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
                        StartDate.SetTextColor(Color.ParseColor("#8C8C8C"));

                        StartDatebtn.Text = "Change Date";
                    }

                }

            }
            else
            {
                myDate.CalendarViewShown = false;
                if (decide == false)
                {

                    myDate.Visibility = ViewStates.Visible;
                    StartTime.Visibility = ViewStates.Visible;
                    decide = true;
                    StartDatebtn.Text = "Save Date";
                }
                else
                {
                    // Timed branch. The start moment is the picked date plus the time picker's
                    // hour and minute, with no extra seconds.
                    my1 = myDate.DateTime.AddHours(double.Parse(StartTime.CurrentHour.ToString())).
                                                    AddMinutes(double.Parse(StartTime.CurrentMinute.ToString()));

                    if (my1 < Check)
                    {
                        string _missingfields = string.Empty;

                        var alert = new AlertDialog.Builder(this);

                        var a = alert.Create();

                        _missingfields += "\nFecha de inicio no es Valida";
                        a.SetMessage("Faltan los siguientes campos:\n" + _missingfields);
                        a.SetButton("OK", (s, e) =>
                        {
                            Console.WriteLine("missing fields");
                        });
                        a.Show();
                    }
                    else
                    {
                        decide = false;
                        int day = myDate.DayOfMonth;
                        int monthStr = (myDate.Month);
                        int year = myDate.Year;
                        int minutes = int.Parse(StartTime.CurrentMinute.ToString());
                        int hour = int.Parse(StartTime.CurrentHour.ToString());
                        if (hour >= 12)
                        {
                            if (hour > 12) hour = hour - 12;
                            meridiem = "PM";
                        }
                        else
                        {
                            if (hour == 0) hour = 12;
                            meridiem = "AM";
                        }

                        // Builds the minute text and prefixes a "0" below 10, so 7 becomes "07",
                        // giving the same padding as the end-date code.
                        StringBuilder minutesSt = new StringBuilder();

                        minutesSt.Append(minutes.ToString());

                        if (minutes < 10)
                        {
                            minutesSt.Insert(0, '0');
                        }

                        StartDate.Text = (day.ToString() + "/ " + strArrayMonths[monthStr] + "/ " + year.ToString() + "  " + hour.ToString() + ":" + minutesSt.ToString() + " " + meridiem);

                        myDate.Visibility = ViewStates.Gone;
                        StartTime.Visibility = ViewStates.Gone;

                        StartDate.SetTextColor(Color.ParseColor("#8C8C8C"));
                        StartDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));

                        StartDatebtn.Text = "Change Date";

                    }

                }

            }
        }

        /// <summary>
        /// Stores the form. When adding, it validates every field and appends a new Agenda. When
        /// editing, it overwrites the entry at IDtoplay. Both paths save all profiles and rebuild
        /// the list.
        /// </summary>
        private void SaveEvent()
        {

            if (IsEdit == false)
            {
                // Blocks the save when any text is empty, no real class was picked, or a timed
                // event ends before it starts. For all-day events, EndDate holds "-", which passes
                // the empty check.
                if (EditTituloEventos.Text == string.Empty || EditarInfo.Text == string.Empty || Clase.Text == "Clase" || StartDate.Text == string.Empty || EndDate.Text == string.Empty || EditLugar.Text == string.Empty || (!TodoDia.Checked && my2 < my1))//checks if the entry is empty
                {
                    string _missingfields = string.Empty;

                    var alert = new AlertDialog.Builder(this);

                    var a = alert.Create();

                    // Each failed check adds a line to the message and marks the field's hint in
                    // red, so several problems are reported at once.
                    if (EditTituloEventos.Text == string.Empty) { _missingfields += "\nTitulo"; EditTituloEventos.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (EditarInfo.Text == string.Empty) { _missingfields += "\nDescripcion"; EditarInfo.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (Clase.Text == "Clase") { _missingfields += "\nNo se ha elegido la clase"; Clase.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (StartDate.Text == string.Empty) { _missingfields += "\nFecha de Inicio"; StartDate.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (EndDate.Text == string.Empty) { _missingfields += "\nFecha Final"; EndDate.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (EditLugar.Text == string.Empty) { _missingfields += "\nLugar"; EditLugar.SetHintTextColor(Color.ParseColor("#FF0000")); }
                    if (!TodoDia.Checked && my2 < my1) { _missingfields += "\nFecha final no es valida"; EditLugar.SetHintTextColor(Color.ParseColor("#FF0000")); };

                    a.SetMessage("Faltan los siguientes campos:\n" + _missingfields);
                    a.SetButton("OK", (s, e) =>
                    {
                        Console.WriteLine("missing fields");
                    });
                    a.Show();

                }
                else
                {
                   
                    // The new event's ID is the list count before it is added. With 3 events
                    // stored, the new one gets ID 3, which is also its position after the append.
                    int ID = Datamanager.ActiveProfile.lstMyAgenda.Count();
                    string Subject = EditTituloEventos.Text;
                    string Description = EditarInfo.Text;
                    string RelatedCourse = Clase.Text;
                    // Dates are stored as the formatted display strings, not as DateTime values.
                    string StartingTime = StartDate.Text;
                    string EndingTime = EndDate.Text;
                    string Place = EditLugar.Text;
                    bool AllDay = TodoDia.Checked;

                    NewEvent = new Agenda(ID, Subject, Description, RelatedCourse, StartingTime, EndingTime, Place, AllDay);

                    Datamanager.ActiveProfile.lstMyAgenda.Add(NewEvent);

                    // Saves the change to storage at once, before the confirmation is shown.
                    Datamanager.SaveProfilesToIsolatedStorage();

            

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);

                    var a = alert.Create();
                    a.SetMessage("Evento grabado");
                    // The OK handler runs only when the user taps OK. It reloads the list and
                    // resets the date toggles and form flags.
                    a.SetButton("OK", (s, e) =>
                    {
                        ListReload();
                        decide = false;
                        addBtn.Visibility = ViewStates.Visible;
                        decide1 = false;
                        StartorEnd = false;

                    });
                    a.Show();


                        // Show does not block, so the form closes right away, before the user
                        // confirms the dialog.
                        CancelSelect();

                        HideKeyboard(EditTituloEventos);
                        HideKeyboard(EditLugar);
                        HideKeyboard(EditarInfo);
                    
                }
            }
            else
            {
                // Edit path. It runs no validation and changes the existing object in place, found
                // by its list position.
                var ed = Datamanager.ActiveProfile.lstMyAgenda[IDtoplay];

                ed.Subject = EditTituloEventos.Text;
                ed.RelatedCourse = Clase.Text;
                ed.Content = EditarInfo.Text;
                ed.StartDate = StartDate.Text;
                ed.EndDate = EndDate.Text;
                ed.Place = EditLugar.Text;
                ed.AllDay = TodoDia.Checked;

                Datamanager.SaveProfilesToIsolatedStorage();

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                var a = alert.Create();
                a.SetMessage("Evento Editado");
                a.SetButton("OK", (s, e) =>
                {
                    ListReload();
                    decide = false;
                    decide1 = false;
                    StartorEnd = false;
                    addBtn.Visibility = ViewStates.Visible;
                    EndDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
                    StartDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));


                });
                a.Show();
				


                HideKeyboard(EditTituloEventos);
                HideKeyboard(EditLugar);
                HideKeyboard(EditarInfo);
                // IsEdit is cleared so the next save adds a new event unless editEvent is called
                // again.
                IsEdit = false;

                CancelSelect();

            }
        }

        /// <summary>
        /// Asks for confirmation before deleting. Only the "Si" button removes anything, while "No"
        /// just logs and closes.
        /// </summary>
        private void DeleteEvent()
        {
            var alert = new AlertDialog.Builder(this);
            var a = alert.Create();
            a.SetMessage("Seguro que deseas borrar este evento");
            a.SetButton("No", (s, e) =>
            {
                Console.WriteLine("evento borrado");
            });

            a.SetButton2("Si", (s1, e1) =>
            {
                // Removes by list position, then calls updateAgendaListID before saving, and
                // finally clears the details and hides the edit and delete controls.
                Datamanager.ActiveProfile.lstMyAgenda.RemoveAt(IDtoplay);

                Datamanager.updateAgendaListID();

                Datamanager.SaveProfilesToIsolatedStorage();

                ListReload();
                Default_Text();
                defaultTextViews();
                DelBtn.Visibility = ViewStates.Invisible;
                borrarelevento.Visibility = ViewStates.Invisible;
                EditButton.Visibility = ViewStates.Gone;
                Editarbtnteext.Visibility = ViewStates.Gone;
            });
            a.Show();
        }

        /// <summary>
        /// Returns the screen to display mode. It hides every input control and picker, resets the
        /// toggles and IsEdit, and clears both the form and the display fields.
        /// </summary>
        private void CancelSelect()
        {
            StartorEnd = false;
            spinme.Enabled = false;
            spinme.Visibility = ViewStates.Gone;
            EditTituloEventos.Visibility = ViewStates.Gone;
            EditLugar.Visibility = ViewStates.Gone;
            EditarInfo.Visibility = ViewStates.Gone;
            Lugar.Visibility = ViewStates.Visible;
            Information.Visibility = ViewStates.Visible;
            Clase.Visibility = ViewStates.Visible;
            MainTitleEvent.Visibility = ViewStates.Visible;
            cancelSelection.Visibility = ViewStates.Gone;
            SaveButton.Visibility = ViewStates.Gone;
            StartDatebtn.Visibility = ViewStates.Gone;
            EndDatebtn.Visibility = ViewStates.Gone;
            EndTime.Visibility = ViewStates.Gone;
            StartTime.Visibility = ViewStates.Gone;
            EditButton.Visibility = ViewStates.Gone;
            Editarbtnteext.Visibility = ViewStates.Gone;
            cancelbtntxt.Visibility = ViewStates.Gone;
            grabarbtntxt.Visibility = ViewStates.Gone;

            Information.Visibility = ViewStates.Visible;
            
            // Locks the all-day checkbox while no form is open.
            TodoDia.Clickable = false;


            HideKeyboard(EditTituloEventos);
            HideKeyboard(EditLugar);
            HideKeyboard(EditarInfo);
            IsEdit = false;

            decide = false;
            decide1 = false;
            myDate.Visibility = ViewStates.Gone;
            StartTime.Visibility = ViewStates.Gone;
            EndDatePicker.Visibility = ViewStates.Gone;
            EndTime.Visibility = ViewStates.Gone;
            EndDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
            StartDate.SetHintTextColor(Color.ParseColor("#8C8C8C"));
            EndDate.SetTextColor(Color.ParseColor("#8C8C8C"));
            StartDate.SetTextColor(Color.ParseColor("#8C8C8C"));

            spinme.Visibility = ViewStates.Gone;
            addBtn.Visibility = ViewStates.Visible;
            spinme.Visibility = ViewStates.Gone;

            // Default_Text also unchecks all day, so the next form opens as a timed event.
            Default_Text();
            defaultTextViews();

        }

        /// <summary>
        /// Opens the form in add or edit mode. When IsEdit is false, the fields are cleared first.
        /// When IsEdit is true, the values copied by TextToEdit are kept.
        /// </summary>
        private void AddEvent()
        {
            StartorEnd = true;
            spinme.Enabled = true;
            Clase.Visibility = ViewStates.Gone;
            addBtn.Visibility = ViewStates.Invisible;
            DelBtn.Visibility = ViewStates.Invisible;
            borrarelevento.Visibility = ViewStates.Invisible;
            TodoDia.Clickable = true;
            if (IsEdit == false)
            {
                Default_Text();
                DelBtn.Visibility = ViewStates.Visible;
                borrarelevento.Visibility = ViewStates.Visible;
            }
            spinme.Visibility = ViewStates.Visible;
            // The spinner and checkbox handlers are added each time this method runs.
            spinme.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinme_ItemSelected);
            EditTituloEventos.Visibility = ViewStates.Visible;
            EditLugar.Visibility = ViewStates.Visible;
            EditarInfo.Visibility = ViewStates.Visible;
            Lugar.Visibility = ViewStates.Gone;
            Information.Visibility = ViewStates.Gone;
            MainTitleEvent.Visibility = ViewStates.Gone;
            cancelSelection.Visibility = ViewStates.Visible;
            cancelbtntxt.Visibility = ViewStates.Visible;
            SaveButton.Visibility = ViewStates.Visible;
            grabarbtntxt.Visibility = ViewStates.Visible;
            EditButton.Visibility = ViewStates.Gone;
            Editarbtnteext.Visibility = ViewStates.Gone;
            StartDatebtn.Text = "Add Date";
            EndDatebtn.Text = "Add Date";


            StartDatebtn.Visibility = ViewStates.Visible;
            EndDatebtn.Visibility = ViewStates.Visible;
            DelBtn.Visibility = ViewStates.Invisible;
            borrarelevento.Visibility = ViewStates.Invisible;


            TodoDia.Click += new EventHandler(TodoDia_Click);

            // An event that is already all day hides the end controls and puts "-" in EndDate, so
            // the end-date check in SaveEvent passes.
            if (TodoDia.Checked)
            {

                EndDatebtn.Visibility = ViewStates.Gone;
                EndDate.Text = "-";
                EndDate.Visibility = ViewStates.Gone;


            }
            else
            {
                EndDatebtn.Visibility = ViewStates.Visible;
                EndDate.Visibility = ViewStates.Visible;

            }

            // Date field and button clicks route to the picker toggles. This binding happens only
            // the first time the form is opened.
            if (!StartDateBinded)
            {
                StartDateBinded = true;
                StartDate.Click += (c, d) =>
                {
                    DatesPicker();
                };

                StartDatebtn.Click += (c, d) =>
                {
                    DatesPicker();
                };

                EndDatebtn.Click += (c, d) =>
                {
                    DatesPickerEnd();
                };

                EndDate.Click += (c, d) =>
                {
                    DatesPickerEnd();
                };
            }

        }
        /// <summary>
        /// Switches between all-day and timed input. Checking hides the end and time pickers and
        /// sets EndDate to "-". Unchecking clears EndDate and shows the pickers again, so a new end
        /// date has to be chosen.
        /// </summary>
        private void TodoDia_Click(object sender, EventArgs e)
        {
            if (TodoDia.Checked)
            {
                EndDatebtn.Visibility = ViewStates.Gone;
                EndDate.Text = "-";
                EndDate.Visibility = ViewStates.Gone;
                EndDatePicker.Visibility = ViewStates.Gone;
                EndTime.Visibility = ViewStates.Gone;
                StartTime.Visibility = ViewStates.Gone;
                myDate.CalendarViewShown = true;
                decide1 = false;

            }
            else
            {
                EndDatebtn.Visibility = ViewStates.Visible;
                EndDate.Text = string.Empty;
                EndDate.Visibility = ViewStates.Visible;
                EndDatePicker.Visibility = ViewStates.Visible;
                EndTime.Visibility = ViewStates.Visible;
                StartTime.Visibility = ViewStates.Visible;
                myDate.CalendarViewShown = false;

            }
        }

        /// <summary>
        /// Replaces the list adapter with a new one over the current lstMyAgenda, so additions,
        /// edits and deletions appear in the list.
        /// </summary>
        private void ListReload()
        {
            var Myagenda = FindViewById<ListView>(Resource.Id.agendaTitlelist);
            Myagenda.Adapter = new AgendaListAdapter(this, Datamanager.ActiveProfile.lstMyAgenda);
        }

        //Edits the value in anyway to Edit the event
        private void TextToEdit()
        {
            EditTituloEventos.Text = MainTitleEvent.Text;
            EditLugar.Text = Lugar.Text;
            EditarInfo.Text = Information.Text;
        }

        //Default value for add and edit event 
        private void Default_Text()
        {
            EditClase.Hint = "Clase";
            EditClase.Text = string.Empty;

            EditTituloEventos.Hint = "Titulo";
            EditTituloEventos.Text = string.Empty;

            EditLugar.Hint = "lugar";
            EditLugar.Text = string.Empty;

            EditarInfo.Hint = "Descripcion";
            EditarInfo.Text = string.Empty;


            StartDate.Hint = "Fecha Inicio";
            StartDate.Text = string.Empty;

            EndDate.Text = string.Empty;
            EndDate.Hint = "Fecha Final";

			
            TodoDia.Checked = false;
        }

        // Default value for the Edit event Text Views
        public void defaultTextViews()
        {
            Clase.Hint = "Clase";
            Clase.Text = string.Empty;

            Lugar.Hint = "Lugar";
            Lugar.Text = string.Empty;

            Information.Hint = "Descripcion";
            Information.Text = string.Empty;

            MainTitleEvent.Hint = "Titulo Evento";
            MainTitleEvent.Text = string.Empty;


            StartDate.Hint = "Fecha Inicio";
            EndDate.Hint = "Fecha Final";
            StartDate.Text = string.Empty;
            EndDate.Text = string.Empty;

        }

        /// <summary>
        /// Any menu item closes this screen and opens MyCustomListViewActivity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            var intent = new Intent(this, typeof(MyCustomListViewActivity));
            StartActivity(intent);
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Hides the soft keyboard using the given field's window token. SaveEvent and CancelSelect
        /// call it for each of the three text inputs.
        /// </summary>
        private void HideKeyboard(EditText myText)
        {
            InputMethodManager mgr = (InputMethodManager)GetSystemService(Context.InputMethodService);
            mgr.HideSoftInputFromWindow(myText.WindowToken, 0);
        }
    }

}
