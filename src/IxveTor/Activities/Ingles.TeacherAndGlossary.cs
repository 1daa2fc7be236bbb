/*
 * Fills the teacher-guide and glossary collections from the XML held in xdoc, and shows a tapped
 * image from the current page with its caption. Both loaders store LINQ queries rather than copied
 * data, so xdoc is read when those sequences are enumerated. The click handler shares tmpBmp with
 * the rest of the class and recycles the previous bitmap before decoding the next.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using System.Xml.Linq;
using System.Xml.Serialization;
using System.Net.Http;

using LorraRio.Models;
using LorraRio.Books.BookModels;



using IxveTor.Classes;
using Java.Nio.Channels;
using Android.Views.Animations;

using ICSharpCode.SharpZipLib.Zip;

using Android.Media;

namespace IxveTor.Activities
{
    public partial class Ingles : Activity, Android.Text.Html.IImageGetter
    {
        private void LoadTeacherFromXML()
        {
            // Select is deferred: each TeacherGuide element becomes a TeacherContent, and its
            // try/catch runs, only when lstTeacherContent is enumerated, and again on every
            // enumeration.
            this.lstTeacherContent = xdoc.Descendants("TeacherGuide").Select(teachersguide =>
                                              {
                                                  try
                                                  {
                                                      // Each of the three sections (InitialText,
                                                      // DevelopText, FinalText) takes the first Id, Title,
                                                      // IsSubtitle and ParagraphText under it, passed as
                                                      // strings; First throws if any of the twelve is
                                                      // missing.
                                                      return new TeacherContent(new ContentText(
                                                  teachersguide.Descendants("InitialText").Elements("Id").First().Value,
                                                  teachersguide.Descendants("InitialText").Elements("Title").First().Value,
                                                  teachersguide.Descendants("InitialText").Elements("IsSubtitle").First().Value,
                                                  teachersguide.Descendants("InitialText").Elements("ParagraphText").First().Value
                                                  ),
                                                  new ContentText(
                                                      teachersguide.Descendants("DevelopText").Elements("Id").First().Value,
                                                      teachersguide.Descendants("DevelopText").Elements("Title").First().Value,
                                                      teachersguide.Descendants("DevelopText").Elements("IsSubtitle").First().Value,
                                                      teachersguide.Descendants("DevelopText").Elements("ParagraphText").First().Value),
                                                       new ContentText(
                                                      teachersguide.Descendants("FinalText").Elements("Id").First().Value,
                                                      teachersguide.Descendants("FinalText").Elements("Title").First().Value,
                                                      teachersguide.Descendants("FinalText").Elements("IsSubtitle").First().Value,
                                                      teachersguide.Descendants("FinalText").Elements("ParagraphText").First().Value));
                                                  }
                                                  catch
                                                  {
                                                      // A guide missing any section or field becomes an
                                                      // empty TeacherContent instead of ending the whole
                                                      // sequence.
                                                      return new TeacherContent();
                                                  }
                                              });




            if (Activity1.ActiveProfile.UserType == "Maestro")
            {
     
            }
        }
        private void LoadGlosaryFromXML()
        {
            // Adds one entry per PageGlosaryList element, so lstFileGlosary is grouped by page
            // list rather than flat.
            foreach (var item in xdoc.Descendants("PageGlosaryList"))
            {

                // Each Glosary element needs all four children: Element returns null for a missing
                // one and reading Value then throws, at enumeration time.
                var result = from glo in item.Descendants("Glosary")
                             select new Glosary(
                                glo.Element("GlosaryWord").Value,
                                glo.Element("Definition").Value,
                                glo.Element("TextbookPageNumber").Value,
                                 glo.Element("DigitalPageNumber").Value);

                // The query itself is stored, not its results; enumerating it later re-reads xdoc.
                this.lstFileGlosary.Add(result);
            }
        }

        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            GC.Collect();
            var myparser = new myParser();
            try
            {

                // The tapped position indexes lstcurrentPageImages directly; an out-of-range
                // position throws and the empty catch leaves the views unchanged.
                var item = this.lstcurrentPageImages.ElementAt(e.Position);
                var infoview = FindViewById<ImageView>(Resource.Id.imageView2);
                var ruta = myparser.ParseForSearch(item.ImgUri, "Ciencia");


                // Recycling frees the previous bitmap's pixel memory; nulling it next means a
                // failed decode below does not leave tmpBmp pointing at a recycled bitmap.
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options(); options.InSampleSize = 1;


                // DecodeFile returns null for an undecodable file, and SetImageBitmap(null) then
                // clears the image.
                tmpBmp = BitmapFactory.DecodeFile(@ruta, options);
                infoview.SetImageBitmap(tmpBmp);
                var descripcion = FindViewById<TextView>(Resource.Id.textView2);
                descripcion.Text = item.Calce;
            }
            catch { }
        }



    }
}
