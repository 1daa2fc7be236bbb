/*
 * Turns the loaded XML document in the shared field xdoc into the activity's text models, so xdoc
 * must already hold a document before either method runs. LoadTeacherFromXML maps each
 * TeacherGuide element to a TeacherContent made of ContentText sections and stores the resulting
 * query in lstTeacherContent. LoadContentTextFromXML adds one ContentText query to
 * lstFileContentText per PageContentTextList element, in document order, so list position matches
 * page order. All of these LINQ queries are deferred: nothing is parsed until they are enumerated,
 * and parsing errors appear at that point rather than inside these methods.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Text.Style;
using LorraRio.Books;
using System.Xml.Linq;
using LorraRio.Books.BookModels;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Android.App.Activity, Android.Text.Html.IImageGetter
    {
        // Procesar el contenido de la Guía del Maestro
        private void LoadTeacherFromXML()
        {
            //Level 1 (TeacherContent)
            lstTeacherContent = xdoc.Descendants("TeacherGuide").Select(teachersguide =>
            {
                // Because Select is deferred, this try/catch runs again for each guide every time
                // lstTeacherContent is enumerated. First() throws InvalidOperationException when a
                // section or one of its Id, Title, IsSubtitle or ParagraphText children is
                // missing. The catch has no filter, so any exception from the twelve-section build
                // falls back to the nine-section build. If the fallback also hits a missing
                // section, its exception leaves the lambda and surfaces where the enumeration
                // happens. Descendants searches every depth under the guide, and First takes the
                // earliest match in document order, so a nested element with the same name also
                // counts.
                try
                {
                    // Arguments are positional: Standards, Concepts, InitialText, DevelopText,
                    // FinalText, ObjectivesText, ThinkingSkills, TeacherInformation and
                    // CommonErrors, then SectionResources, DiversityAttention and HistoryAnswers.
                    // All four fields, IsSubtitle included, are passed as raw element text without
                    // conversion. The build is all or nothing. For example, a guide that has
                    // SectionResources and HistoryAnswers but no DiversityAttention fails here,
                    // takes the catch path, and keeps only the first nine sections, so
                    // SectionResources and HistoryAnswers are dropped as well. Adding or
                    // reordering sections must be done in both constructor calls to keep the two
                    // paths consistent.
                    return new TeacherContent(
                                    //Level 2 (ContentText)
                                    new ContentText(
                                        teachersguide.Descendants("Standards").Elements("Id").First().Value,
                                        teachersguide.Descendants("Standards").Elements("Title").First().Value,
                                        teachersguide.Descendants("Standards").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("Standards").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("Concepts").Elements("Id").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("Title").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("InitialText").Elements("Id").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("Title").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("DevelopText").Elements("Id").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("Title").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("FinalText").Elements("Id").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("Title").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("ObjectivesText").Elements("Id").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("Title").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("ThinkingSkills").Elements("Id").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("Title").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("TeacherInformation").Elements("Id").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("Title").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("CommonErrors").Elements("Id").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("Title").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("ParagraphText").First().Value),

                                    new ContentText(
                                        teachersguide.Descendants("SectionResources").Elements("Id").First().Value,
                                        teachersguide.Descendants("SectionResources").Elements("Title").First().Value,
                                        teachersguide.Descendants("SectionResources").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("SectionResources").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("DiversityAttention").Elements("Id").First().Value,
                                        teachersguide.Descendants("DiversityAttention").Elements("Title").First().Value,
                                        teachersguide.Descendants("DiversityAttention").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("DiversityAttention").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("HistoryAnswers").Elements("Id").First().Value,
                                        teachersguide.Descendants("HistoryAnswers").Elements("Title").First().Value,
                                        teachersguide.Descendants("HistoryAnswers").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("HistoryAnswers").Elements("ParagraphText").First().Value)
                                    );
                }
                catch
                {
                    // Guías sin las secciones nuevas
                    return new TeacherContent(
                                    new ContentText(
                                        teachersguide.Descendants("Standards").Elements("Id").First().Value,
                                        teachersguide.Descendants("Standards").Elements("Title").First().Value,
                                        teachersguide.Descendants("Standards").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("Standards").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("Concepts").Elements("Id").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("Title").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("Concepts").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("InitialText").Elements("Id").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("Title").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("InitialText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("DevelopText").Elements("Id").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("Title").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("DevelopText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("FinalText").Elements("Id").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("Title").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("FinalText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("ObjectivesText").Elements("Id").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("Title").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("ObjectivesText").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("ThinkingSkills").Elements("Id").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("Title").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("ThinkingSkills").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("TeacherInformation").Elements("Id").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("Title").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("TeacherInformation").Elements("ParagraphText").First().Value),
                                    
                                    new ContentText(
                                        teachersguide.Descendants("CommonErrors").Elements("Id").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("Title").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("IsSubtitle").First().Value,
                                        teachersguide.Descendants("CommonErrors").Elements("ParagraphText").First().Value)
                                    );
                }
            });
        }

        // Procesar el contenido visual de los libros
        // Nivel 1 procesar primero el contenido de cada página
        // Segundo nivel el contenido de la página
        private void LoadContentTextFromXML(){

            //Primero agrupar el contenido visual por página
            foreach (XElement pagContent in xdoc.Descendants("PageContentTextList"))
            {
                //Ahora obtener el contenido visual de la página
                var Page = from cBox
                    in pagContent.Descendants("ContentText")
                           select new ContentText(
                               cBox.Element("Id").Value,
                               cBox.Element("Title").Value,
                               cBox.Element("IsSubtitle").Value,
                               cBox.Element("ParagraphText").Value
                           );
                //Agregar el contenido visual de la página
                lstFileContentText.Add(Page);
            }
        }
    }
}
