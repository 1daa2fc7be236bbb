/*
 * Fills the three list views of a slide-out layout with the active profile's books, assignments
 * and notes, and opens or closes the fly-out menu whenever an options menu item is selected.
 * OnCreate has to set the layout before it looks up any of the views.
 */
using System.Xml.Serialization;
using System.Net.Http;

using Newtonsoft.Json;

using LorraRio.Helpers;
using LorraRio.Books.BookModels;


namespace IxveTor
{
    [Android.App.ActivityAttribute(Label = "IxveTor", Icon = "@drawable/icon", Theme = "@style/myTheme")]
    public class SlideOutTest : Android.App.Activity
    {
        // Slide-Out Menu Code:
        Android.Widget.ListView listView;
        Android.Widget.ListView listView3;
        Android.Widget.ListView listView4;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout has to be set first, because FindViewById searches only the current
            // content view and would find none of the lists before it.
            SetContentView(Resource.Layout.SlideOutBasicTest);

            // pintar myBooks
            listView = FindViewById<Android.Widget.ListView>(Resource.Id.menuItemsListView);
            // All three adapters read from Activity1.ActiveProfile, so that profile has to be set
            // before this activity is created.
            listView.Adapter = new IxveTor.Activities.MyCustomListAdapter(this, Activity1.ActiveProfile.lstMyBookMetadata);

            // pintar assignments
            listView3 = FindViewById<Android.Widget.ListView>(Resource.Id.menuItemsListView3);
            listView3.Adapter = new IxveTor.Activities.TaskListAdapter(this, Activity1.ActiveProfile.lstMyAssignments);

            // pintar notes
            listView4 = FindViewById<Android.Widget.ListView>(Resource.Id.menuItemsListView2);
            listView4.Adapter = new IxveTor.Activities.NoteListViewAdapter(this, Activity1.ActiveProfile.lstMyAnnotations);


        }


        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)

        {

            FlyOutMenu.FlyOutContainer c = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.flyOutContainer);
            // Negating the flag toggles the menu, so any menu item closes an open menu and opens a
            // closed one.
            c.AnimatedOpened = !c.AnimatedOpened;
            return base.OnOptionsItemSelected(item);
        }

    }
}
