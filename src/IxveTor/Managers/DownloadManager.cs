/*
 * Declares an empty internal class with no members or behavior.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
namespace IxveTor.Managers
{
   internal  class DownloadManager
    {
       
    }
}
