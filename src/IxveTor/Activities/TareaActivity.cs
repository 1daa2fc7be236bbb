/*
 * Drives an assignment screen: a list of the active profile's assignments, and a panel that either
 * shows the tapped item in read-only labels or, after the add or edit button, becomes a form. The
 * form has two text boxes, three spinners and a date/time picker. Spinner handlers and the date
 * button copy their choices into the hidden labels. SaveEvent then builds or updates an Assignment
 * from those labels and the text boxes, saves all profiles and rebuilds the list adapter. The
 * flags StartorEnd, decide and IsEdit carry the mode between handlers, and CancelSelect resets
 * them along with the view state. An item's ID doubles as its list index for editing and deleting.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using LorraRio.Models;
using IxveTor.Classes;
using System.Linq;
using System;
using Android.Util;
using System.IO;
using Android.Graphics;

namespace IxveTor.Activities {
    /// <summary>
    /// SensorLandscape lets the screen turn between both landscape orientations but never to
    /// portrait.
    /// </summary>
    [Activity (Label = "Tarea", Theme= "@style/myTheme", ScreenOrientation=Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class TareaActivity:Activity {
        ListView TareaList;
        ImageView AddNewTarea,Cancel_Image,Edit_Image,Save_Image,Delete_Image;
        EditText editTaskName,editTaskDescription;
        TextView TaskName, Category, Description, Clase, Due, Priority,Delete,Save,Edit,Cancel;
        Spinner spinme, spinp, spincat;
        DatePicker myDate;
        TimePicker myTime;
        Button StartDatebtn;
        /// <summary>
        /// Indexed directly by DatePicker.Month, which counts from 0, so index 0 is the first month
        /// name.
        /// </summary>
        string[] strArrayMonths = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto",
            "Septiembre", "Octubre", "Noviembre", "Diciembre" };
        /// <summary>
        /// The picked due moment: the picked date plus the time picker's hour and minute, compared
        /// against Check.
        /// </summary>
        DateTime my;
        /// <summary>
        /// Captured once when the activity object is built, so a due time is rejected only if it is
        /// earlier than that moment, not the time of the button press.
        /// </summary>
        DateTime Check = DateTime.Now;
        /// <summary>
        /// Parts of the accepted date, set only after a date passes the Check test.
        /// </summary>
        int day, month, year;
        /// <summary>
        /// True while the date and time pickers are open; the date button's next press then
        /// validates instead of opening them.
        /// </summary>
        bool decide;
        /// <summary>
        /// True while the add/edit form is open; list taps are ignored meanwhile so they cannot
        /// overwrite the labels the form fills.
        /// </summary>
        bool StartorEnd;
        /// <summary>
        /// ID of the last tapped assignment; edit and delete use it as a list index, so it points
        /// at the right item only while IDs equal positions.
        /// </summary>
        int IDtoplay;
        /// <summary>
        /// Set by editEvent so that SaveEvent updates the tapped item in place instead of
        /// appending; cleared by SaveEvent and CancelSelect.
        /// </summary>
        bool IsEdit;
        Assignment NewEvent;
        /// <summary>
        /// Keeps the date button's click handler from being attached more than once, since
        /// AddNewTarea_Click runs on every add and every edit.
        /// </summary>
        bool StartDateBinded;
        
        /// <summary>
        /// Binds every view and fills the three spinners, each with a placeholder at position 0.
        /// Hooks the list and button handlers, then starts in read-only mode with the form widgets
        /// hidden.
        /// </summary>
        protected override void OnCreate(Bundle bundle){
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.Assignment);
            TareaList = FindViewById<ListView> (Resource.Id.TaskList);
            AddNewTarea = FindViewById<ImageView>(Resource.Id.AddTask);
            Cancel_Image = FindViewById<ImageView>(Resource.Id.Cancel_Image);
            Edit_Image = FindViewById<ImageView>(Resource.Id.Edit_Image);
            Save_Image = FindViewById<ImageView>(Resource.Id.Save_Image);
            Delete_Image = FindViewById<ImageView>(Resource.Id.Delete_Image);
            editTaskName = FindViewById<EditText>(Resource.Id.editTaskName);
            editTaskDescription = FindViewById<EditText>(Resource.Id.editTaskDescription);
            spinme = FindViewById<Spinner>(Resource.Id.spinclases);
            spincat = FindViewById<Spinner>(Resource.Id.spincategories);
            spinp = FindViewById<Spinner>(Resource.Id.spinpriority);
            TaskName = FindViewById<TextView>(Resource.Id.TaskName);
            Category = FindViewById<TextView>(Resource.Id.Category);
            Description = FindViewById<TextView>(Resource.Id.TaskDescription);
            Clase = FindViewById<TextView>(Resource.Id.Clase);
            Due = FindViewById<TextView>(Resource.Id.Duetxt);
            Priority = FindViewById<TextView>(Resource.Id.Priority);
            Delete = FindViewById<TextView>(Resource.Id.Delete);
            Cancel = FindViewById<TextView>(Resource.Id.Cancel);
            Edit = FindViewById<TextView>(Resource.Id.Edit);
            Save = FindViewById<TextView>(Resource.Id.Save);
            myDate = FindViewById<DatePicker>(Resource.Id.Datepicker);
            myTime = FindViewById<TimePicker>(Resource.Id.Timepicker);
            StartDatebtn = FindViewById<Button>(Resource.Id.StartDate);

            // The pickers stay hidden until the date button's first press in DatesPicker.
            myDate.Visibility = ViewStates.Gone;
            myTime.Visibility = ViewStates.Gone;

            List<string> items = new List<string>();
            // Position 0 is the placeholder; SaveEvent treats this text in the Clase label as "no
            // class chosen", and the other two spinners follow the same pattern.
            items.Add("Clase");
            items.Add("Espanol");
            items.Add("English");
            items.Add("Mathematicas");
            items.Add("EstudiosSociales");
            items.Add("Ciencias");

            //Spinner Clases
            var adapter = new ArrayAdapter<string>(this, Resource.Drawable.SpinnerFont);
            adapter.AddAll(items);
            spinme.Adapter = adapter;
            spinme.Visibility = ViewStates.Gone;
            // Disabled as well as hidden, so it cannot change in read-only mode; AddNewTarea_Click
            // enables it.
            spinme.Enabled = false;
            items = new List<string>();
            items.Add("Categoria");
            items.Add("Examen");
            items.Add("Informe Escrito");
            items.Add("Informe Oral");
            items.Add("Ensayo");
            items.Add("Asignacion");
            var adapter2 = new ArrayAdapter<string>(this, Resource.Drawable.SpinnerFont);
            adapter2.AddAll(items);
            spincat.Adapter = adapter2;
            spincat.Visibility = ViewStates.Gone;
            spincat.Enabled = false;

            items = new List<string>();
            items.Add("Prioridad");
            items.Add("Baja");
            items.Add("Media");
            items.Add("Alta");
            var adapter3 = new ArrayAdapter<string>(this, Resource.Drawable.SpinnerFont);
            adapter3.AddAll(items);
            spinp.Adapter = adapter3;
            spinp.Visibility = ViewStates.Gone;
            spinp.Enabled = false;

            // Rows come straight from the active profile's list; after changes, ListReload builds
            // a new adapter instead of notifying this one.
            TareaList.Adapter = new TaskListAdapter(this, Datamanager.ActiveProfile.lstMyAssignments);
            TareaList.ItemClick += TareaList_ItemClick;
            AddNewTarea.Click += (object sender, EventArgs e) =>
            {
                AddNewTarea_Click();
            };
            // Clears the labels and form fields and resets the spinners to their placeholders
            // before anything is shown.
            defaultTextViews();
            editText();
            StartDatebtn.Visibility = ViewStates.Gone;
            ListView listtareas = FindViewById<ListView>(Resource.Id.TaskList);
            listtareas.Adapter = new TaskListAdapter(this, Datamanager.ActiveProfile.lstMyAssignments);
            Cancel_Image.Click += (object sender, EventArgs e) => {
                CancelSelect();
            };
            Save_Image.Click += (object sender, EventArgs e) => {
                SaveEvent();
            };
            Delete_Image.Click += (object sender, EventArgs e) => {
                DeleteEvent();
            };
            Edit_Image.Click += (object sender, EventArgs e) => {
                editEvent();
            };
        }

        /// <summary>
        /// Switches the panel to form mode for both adding and editing: hides the read-only labels
        /// and the add/edit/delete buttons, and shows the text boxes, spinners, save, cancel and
        /// the date button. It leaves the label texts untouched, which is how editEvent carries the
        /// tapped item's values through to the save.
        /// </summary>
        private void AddNewTarea_Click()
        {
            StartorEnd = true;
            Cancel_Image.Visibility = ViewStates.Visible;
            Cancel.Visibility = ViewStates.Visible;
            Save_Image.Visibility = ViewStates.Visible;
            Save.Visibility = ViewStates.Visible;
            Edit.Visibility = ViewStates.Gone;
            Edit_Image.Visibility = ViewStates.Gone;
            AddNewTarea.Visibility = ViewStates.Gone;
            TaskName.Visibility = ViewStates.Gone;
            Description.Visibility = ViewStates.Gone;
            Category.Visibility = ViewStates.Gone;
            Clase.Visibility = ViewStates.Gone;
            Due.Visibility = ViewStates.Gone;
            Priority.Visibility = ViewStates.Gone;
            editTaskName.Visibility = ViewStates.Visible;
            editTaskDescription.Visibility = ViewStates.Visible;
            spinme.Visibility = ViewStates.Visible;
            spinme.Enabled = true;
            spincat.Visibility = ViewStates.Visible;
            spincat.Enabled = true;
            spinp.Visibility = ViewStates.Visible;
            spinp.Enabled = true;
            StartDatebtn.Text = "Add Date";
            StartDatebtn.Visibility = ViewStates.Visible;
            Edit_Image.Visibility = ViewStates.Gone;
            Delete.Visibility = ViewStates.Gone;
            Delete_Image.Visibility = ViewStates.Gone;
            // Each handler copies the chosen item's text into its hidden label, which SaveEvent
            // later reads.
            spinme.ItemSelected += spinme_ItemSelected;
            spincat.ItemSelected += spincat_ItemSelected;
            spinp.ItemSelected += spinp_ItemSelected;
            // Resets a picker state left open, so the next date press opens the pickers again
            // instead of validating.
            if (StartDateBinded && decide == true)
            {
                decide = false;
            }

            // Attached only the first time; StartDateBinded stays true for the activity's
            // lifetime.
            if (!StartDateBinded)
            {
                StartDateBinded = true;
                StartDatebtn.Click += (object sender, EventArgs e)=>{
                    DatesPicker();
                };
            }
            
        }

        /// <summary>
        /// Fills the read-only labels from the tapped assignment and shows edit and delete; ignored
        /// while the form is open.
        /// </summary>
        private void TareaList_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            if (StartorEnd == false)
            {
                Delete_Image.Visibility = ViewStates.Visible;
                Delete.Visibility = ViewStates.Visible;
                Edit_Image.Visibility = ViewStates.Visible;
                Edit.Visibility = ViewStates.Visible;
                // The row position indexes the same list the adapter was built on, so row and item
                // match as long as the list has not changed since the last ListReload.
                var item = Datamanager.ActiveProfile.lstMyAssignments.ElementAt(e.Position);
                Description.Text = item.Content;
                Due.Text = item.DueDate;
                Clase.Text = item.RelatedCourse;
                Category.Text = item.Category;
                Priority.Text = item.Priority;
                // Remembered for edit and delete, which both use it as a list index.
                IDtoplay = item.ID;
                TaskName.Text = item.Title;
            }
        }

        /// <summary>
        /// Copies the title and description labels into the text boxes before entering form mode.
        /// Class, category, priority and due keep the tapped item's values in their labels until a
        /// spinner or the date button overwrites them.
        /// </summary>
        private void editEvent(){
            TextToEdit();
            IsEdit = true;
            AddNewTarea_Click();
        }

        /// <summary>
        /// Copies the chosen text, including the placeholder at position 0, into the hidden Clase
        /// label; the category and priority handlers below work the same way.
        /// </summary>
        private void spinme_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Clase.Text = spinner.SelectedItem.ToString();
        }

        private void spincat_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Category.Text = spinner.SelectedItem.ToString();
        }

        private void spinp_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Priority.Text = spinner.SelectedItem.ToString();
        }

        /// <summary>
        /// A two-step date button. The first press opens the date and time pickers. The next press
        /// combines them and rejects a moment before Check; otherwise it writes a 12-hour due text
        /// into Due and closes the pickers.
        /// </summary>
        private void DatesPicker()
        {
            // Shows only the date picker's field-style controls, not its calendar.
            myDate.CalendarViewShown = false;
            if (decide == false)
            {
                myDate.Visibility = ViewStates.Visible;
                myTime.Visibility = ViewStates.Visible;
                Due.Visibility = ViewStates.Visible;
                decide = true;
                StartDatebtn.Text = "Save Date";
            }
            else
            {
                string am_pm;
                // Adds the time picker's hour and minute onto the picked date; for example, 14 and
                // 30 give that day at 14:30.
                my = myDate.DateTime.AddHours(double.Parse(myTime.CurrentHour.ToString())).AddMinutes(double.Parse(myTime.CurrentMinute.ToString()));
                // On rejection decide stays true, so the pickers stay open and the next press
                // checks again.
                if (my < Check)
                {
                    var missingfields = string.Empty;
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alert1 = alert.Create();
                    // The message reuses the missing-fields heading, followed by a single
                    // invalid-date line.
                    missingfields = missingfields + "\nFecha no es Valida";

                    alert1.SetMessage("Faltan los siguientes campos:\n" + missingfields);
                    alert1.SetButton("OK", (s, f) =>
                    {
                        Console.WriteLine("missing fields");
                    });
                    alert1.Show();
                }
                else
                {
                    decide = false;
                    day = myDate.DayOfMonth;
                    month = myDate.Month;
                    year = myDate.Year;
                    int diff = int.Parse(myTime.CurrentMinute.ToString());
                    int diff2 = int.Parse(myTime.CurrentHour.ToString());
                    // Converts 24-hour time to 12-hour: 0 becomes 12 AM, 1–11 stay AM, 12 stays 12
                    // PM, and 13–23 lose 12 and become PM; for example, 13 gives 1 PM.
                    if (diff2 >= 12)
                    {
                        if (diff2 > 12)
                        {
                            diff2 = diff2 - 12;
                        }
                        am_pm = "PM";
                    }
                    else
                    {
                        if (diff2 == 0)
                        {
                            diff2 = 12;
                        }
                        am_pm = "AM";
                    }
                    string insertcero;
                    // Pads minutes to two digits; for example, 5 becomes "05".
                    if (diff < 10)
                    {
                        insertcero = "0" + diff;
                    }
                    else
                    {
                        insertcero = diff.ToString();
                    }
                    // For example, day 7, month 2, hour 13 and minute 5 give "7/ Marzo/ <year>
                    // 1:05 PM". This text is stored as DueDate as is and is never parsed back.
                    Due.Text = day.ToString() + "/ " + strArrayMonths[month] + "/ " + year.ToString() + "  " + diff2.ToString() + ":" + insertcero
                    + " " + am_pm;
                    myDate.Visibility = ViewStates.Gone;
                    myTime.Visibility = ViewStates.Gone;
                    // Grey text marks the date as set.
                    Due.SetTextColor(Android.Graphics.Color.ParseColor("#8C8C8C"));
                    Due.SetHintTextColor(Android.Graphics.Color.ParseColor("#8C8C8C"));
                    StartDatebtn.Text = "Change Date";
                }
            }
        }

        /// <summary>
        /// Asks for confirmation; only the "Si" button's handler removes anything.
        /// </summary>
        private void DeleteEvent()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog alert1 = alert.Create();
            alert1.SetMessage("Seguro que deseas borrar este evento");
            alert1.SetButton("No", (s, f) =>
            {
                Console.WriteLine("evento borrado");
            });
            alert1.SetButton2("Si", (s, f) =>
            {
                // Removes by position, using the tapped item's ID as the index.
                Datamanager.ActiveProfile.lstMyAssignments.RemoveAt(IDtoplay);
                // Runs after RemoveAt and before the save, so whatever it changes in the list is
                // what gets written.
                Datamanager.updateAssigmentListID();
                Datamanager.SaveProfilesToIsolatedStorage();
                // Refreshes the list, clears the fields and labels, and hides edit and delete,
                // since no item is selected any more.
                ListReload();
                editText();
                defaultTextViews();
                Delete_Image.Visibility = ViewStates.Gone;
                Delete.Visibility = ViewStates.Gone;
                Edit_Image.Visibility = ViewStates.Gone;
                Edit.Visibility = ViewStates.Gone;
                return;
            });
            alert1.Show();
        }
        /// <summary>
        /// Either adds a new assignment after checking every field, or, in edit mode, overwrites
        /// the tapped one without checks; both paths save all profiles and close the form.
        /// </summary>
        private void SaveEvent()
        {
            if (IsEdit == false)
            {
                // A field counts as missing when it is empty or still shows its spinner
                // placeholder text; Due stays empty until the date button's second press succeeds.
                if (editTaskName.Text == string.Empty || editTaskDescription.Text == string.Empty || Clase.Text == "Clase" || Clase.Text == string.Empty || Category.Text == "Categoria" || Category.Text == string.Empty || Priority.Text == "Prioridad" || Priority.Text == string.Empty || Due.Text == string.Empty)
                {
                    var missingfields = string.Empty;
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alert1 = alert.Create();
                    if (editTaskName.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nTitulo";
                        // A red hint marks each missing field; on labels it is visible only while
                        // their text is empty.
                        editTaskName.SetHintTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                    }
                    if (editTaskDescription.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nDescripcion";
                        editTaskDescription.SetHintTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                    }
                    if (Clase.Text == "Clase" || Clase.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nNo se ha elegido la clase";
                        Clase.SetHintTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                    }
                    if (Category.Text == "Categoria" || Category.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nNo se ha elegido la categoria";
                        Category.SetHintTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                    }
                    if (Priority.Text == "Prioridad" || Priority.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nNo se ha elegido la prioridad";
                        Priority.SetHintTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                    }
                    if (Due.Text == string.Empty)
                    {
                        missingfields = missingfields + "\nFecha de Inicio";
                    }
                    // Every missing field appears in a single dialog, one per line, and the form
                    // stays open so the user can complete it.
                    alert1.SetMessage("Faltan los siguientes campos:\n" + missingfields);
                    alert1.SetButton("OK", (s, f) =>
                    {
                        Console.WriteLine("missing fields");
                        return;
                    });
                    alert1.Show();
                }
                else
                {
                    // The new ID is the current count, which is exactly the index the item gets
                    // when appended, keeping ID equal to position.
                    int ID = Datamanager.ActiveProfile.lstMyAssignments.Count();
                    string title = editTaskName.Text;
                    string Content = editTaskDescription.Text;
                    string Courses = Clase.Text;
                    string category = Category.Text;
                    string priority = Priority.Text;
                    string duedate = Due.Text;
                    NewEvent = new Assignment(ID,title, category, Content, Courses, duedate, priority);

                    Datamanager.ActiveProfile.lstMyAssignments.Add(NewEvent);
                    Datamanager.SaveProfilesToIsolatedStorage();
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alert1 = alert.Create();
                    alert1.SetMessage("Evento grabado");
                    alert1.SetButton("OK", (s, f) =>
                    {
                        ListReload();
                        decide = false;
                        AddNewTarea.Visibility = ViewStates.Visible;
                        StartorEnd = false;
                        return;
                    });
                    // Show does not block, so CancelSelect closes the form at once; the OK handler
                    // then only reloads the list and resets the flags.
                    alert1.Show();
                    CancelSelect();
                    HideKeyboard(editTaskName);
                    HideKeyboard(editTaskDescription);
                }
            }
            else
            {
                // Overwrites the fields of the item at index IDtoplay with the form's current
                // values.
                var Edit = Datamanager.ActiveProfile.lstMyAssignments[IDtoplay];
                Edit.Title = editTaskName.Text;
                Edit.RelatedCourse = Clase.Text;
                Edit.Content = editTaskDescription.Text;
                Edit.DueDate = Due.Text;
                Edit.Category = Category.Text;
                Edit.Priority = Priority.Text;
                Datamanager.SaveProfilesToIsolatedStorage();
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog alert1 = alert.Create();
                alert1.SetMessage("Evento Editado");
                alert1.SetButton("OK", (s, f) =>
                {
                    ListReload();
                    decide = false;
                    StartorEnd = false;
                    AddNewTarea.Visibility = ViewStates.Visible;
                    Due.SetHintTextColor(Android.Graphics.Color.ParseColor("#8C8C8C"));
                    return;
                });
                alert1.Show();
                HideKeyboard(editTaskName);
                HideKeyboard(editTaskDescription);
                IsEdit = false;
                CancelSelect();
            }

        }

        /// <summary>
        /// Returns to read-only mode: hides the form widgets and pickers, shows the labels and the
        /// add button, resets the flags, and clears both labels and fields, so no item remains
        /// shown.
        /// </summary>
        private void CancelSelect()
        {
            StartorEnd = false;
            spinme.Enabled = false;
            spinme.Visibility = ViewStates.Gone;
            editTaskName.Visibility = ViewStates.Gone;
            editTaskDescription.Visibility = ViewStates.Gone;
            TaskName.Visibility = ViewStates.Visible;
            Description.Visibility = ViewStates.Visible;
            Category.Visibility = ViewStates.Visible;
            Clase.Visibility = ViewStates.Visible;
            Due.Visibility = ViewStates.Visible;
            Priority.Visibility = ViewStates.Visible;
            Cancel_Image.Visibility = ViewStates.Gone;
            Save_Image.Visibility = ViewStates.Gone;
            Edit_Image.Visibility = ViewStates.Gone;
            StartDatebtn.Visibility = ViewStates.Gone;
            myTime.Visibility = ViewStates.Gone;
            Cancel.Visibility = ViewStates.Gone;
            Save.Visibility = ViewStates.Gone;
            Edit.Visibility = ViewStates.Gone;
            HideKeyboard(editTaskName);
            HideKeyboard(editTaskDescription);
            IsEdit = false;
            decide = false;
            myDate.Visibility = ViewStates.Gone;
            myTime.Visibility = ViewStates.Gone;
            Due.SetHintTextColor(Android.Graphics.Color.ParseColor("#8C8C8C"));
            Due.SetTextColor(Android.Graphics.Color.ParseColor("#8C8C8C"));
            spinme.Visibility = ViewStates.Gone;
            spincat.Visibility = ViewStates.Gone;
            spinp.Visibility = ViewStates.Gone;
            AddNewTarea.Visibility = ViewStates.Visible;
            editText();
            defaultTextViews();
        }

        private void TextToEdit(){
            editTaskName.Text = TaskName.Text;
            editTaskDescription.Text = Description.Text;
        }
        
        /// <summary>
        /// Builds a fresh adapter over the same list, which makes the ListView redraw every row.
        /// </summary>
        private void ListReload()
        {
            ListView listtareas = FindViewById<ListView>(Resource.Id.TaskList);
            listtareas.Adapter = new TaskListAdapter(this, Datamanager.ActiveProfile.lstMyAssignments);
        }

        /// <summary>
        /// Empties the read-only labels and restores their hints.
        /// </summary>
        public void defaultTextViews()
        {
            TaskName.Hint = "Titulo";
            TaskName.Text = string.Empty;
            Description.Hint = "Descripcion";
            Description.Text = string.Empty;
            Category.Hint = "Categoria";
            Category.Text = string.Empty;
            Clase.Hint = "Clase";
            Clase.Text = string.Empty;
            Due.Hint = "Fecha de Entrega";
            Due.Text = string.Empty;
            Priority.Hint = "Prioridad";
            Priority.Text = string.Empty;
            Due.Text = string.Empty;
        }

        /// <summary>
        /// Also clears the read-only labels, which the spinners and the date button fill while the
        /// form is open, and turns the spinners back to their placeholders to match.
        /// </summary>
        private void editText()
        {
            // The position-0 placeholders match the texts that SaveEvent treats as missing.
            spinme.SetSelection(0);
            spincat.SetSelection(0);
            spinp.SetSelection(0);
            editTaskName.Hint = "Titulo";
            editTaskName.Text = string.Empty;
            editTaskDescription.Hint = "Descripcion";
            editTaskDescription.Text = string.Empty;
            Category.Hint = "Categoria";
            Category.Text = string.Empty;
            Clase.Hint = "Clase";
            Clase.Text = string.Empty;
            Due.Hint = "Fecha de Entrega";
            Due.Text = string.Empty;
            Priority.Hint = "Prioridad";
            Priority.Text = string.Empty;
        }

        /// <summary>
        /// Any menu item ends this activity and opens MyCustomListViewActivity in its place.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.Finish();
            Intent intent = new Intent(this, typeof(MyCustomListViewActivity));
            base.StartActivity(intent);
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Hides the soft keyboard using the given text box's window token; both text boxes share a
        /// window, so either one closes it.
        /// </summary>
        private void HideKeyboard(EditText myText)
        {
            Android.Views.InputMethods.InputMethodManager myKeyboard =
            (Android.Views.InputMethods.InputMethodManager)this.GetSystemService(Context.InputMethodService);

            myKeyboard.HideSoftInputFromWindow(myText.WindowToken,
            Android.Views.InputMethods.HideSoftInputFlags.None);
        }
    }
}
