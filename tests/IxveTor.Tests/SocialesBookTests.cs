/*
 * Drives the Social Studies reader end to end, as a user reaches it. Each test starts the portal
 * server on its sample data, looks up an account, and downloads a book chosen by title from the
 * book manager. It then opens a topic of the first chapter. Tests check which page template is on
 * screen and how its buttons, boxes and fly-out respond. Phone.Dispose stops the server and resets
 * the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The Social Studies reader on the service stand-in's sample book, reached as a user does:
	/// look-up, download from the book manager, home list, chapter list, topic.</summary>
	public sealed class SocialesBookTests : IDisposable
	{
		/// <summary>The page templates, in the order of the sample book's first chapter.</summary>
		static readonly string[] Templates = { "AperturaNV0", "InvestigacionHistorica", "nuestroMundo", "vidasparaLaHISTORIA",
			"enfoqueMultidisciplinario", "plandeViaje", "GuiaDeEstudio", "exploraPR", "plantillaRutaCaribe",
			"plantillaRepasoAcumulativo", "DiagramPageLayout", "RegularPageLayout" };
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets its own phone and server.
		/// </summary>
		readonly Phone phone = new Phone();

		public SocialesBookTests()
		{
			// PORTAL_URL is set here, before Open starts the app.
			phone.StartPortal();
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>
		/// The grid position passed to Download is the title's index in the active profile's book
		/// list filled by the look-up. OpenBook then opens the first book on the home list, and
		/// OpenTopic picks the topic within chapter 0.
		/// </summary>
		void Open(string user, string password, string title, int topic)
		{
			phone.OpenBookManager(user, password);
			phone.Download(Activity1.ActiveProfile.lstMyBookMetadata.ToList().FindIndex(b => b.Title == title), user, password);
			phone.Press("OK");
			DeviceHost.Back();
			phone.OpenBook();
			phone.OpenTopic<SocialesBook>(0, topic);
		}

		/// <summary>
		/// Single throws unless exactly one template view is present, so each check also proves
		/// that pages don't stack.
		/// </summary>
		string Template() { return Templates.Single(t => phone.View<View>(t) != null); }

		/// <summary>
		/// Trim makes the checks ignore surrounding whitespace in the page text.
		/// </summary>
		string Text(string id) { return phone.View<TextView>(id).Text.Trim(); }

		[Fact]
		public void NextAndBackPageThroughEveryStyleAndAcrossChapters()
		{
			Open("ana", "secreto", "Estudios Sociales 5", 0);
			Assert.Null(phone.View<View>("BtnMaestroEsp"));
			Assert.Null(phone.View<View>("TrayContent"));
			// The tray's content is absent until the tray heading is tapped.
			phone.Tap("TrayApertura");
			Assert.Equal("La geografía y la historia de Puerto Rico.", Text("TrayContent"));

			var shown = new List<string> { Template() };
			// Templates.Length next taps run one past the chapter's last page into the next
			// chapter's first topic, a RegularPageLayout titled "Los pueblos".
			for (int i = 0; i < Templates.Length; i++)
			{
				phone.Tap("nextBtn");
				shown.Add(Template());
			}
			Assert.Equal(Templates.Append("RegularPageLayout"), shown);
			Assert.Equal("Los pueblos", Text("TopicTitle"));
			// Back crosses into the previous topic, "Mi comunidad". A second back leaves it for
			// the DiagramPageLayout, toasting index 11.
			phone.Tap("backBtn");
			Assert.Equal("Mi comunidad", Text("TopicTitle"));
			phone.Tap("backBtn");
			Assert.Equal("DiagramPageLayout", Template());
			Assert.Equal("Back 11", DeviceHost.Toasts.Last());
		}

		[Fact]
		public void ARegularPagesBoxesAndGlossaryOpenAndClose()
		{
			Open("ana", "secreto", "Estudios Sociales 5", 11);
			// A regular page's three boxes show their headings before any is opened.
			Assert.Equal(new[] { "Para comprender", "Patrimonio", "Ambiente" }, new[] { 1, 2, 3 }.Select(i => Text("RegularContentBox" + i)));

			// Tapping the same box opens and then closes its text. The glossary button toggles the
			// same way.
			phone.Tap("RegularContentBox2");
			Assert.Equal("La plaza es un lugar de encuentro.", Text("RegularItemContentTxtBox2"));
			phone.Tap("RegularContentBox2");
			Assert.Null(phone.View<View>("RegularItemContentTxtBox2"));

			phone.Tap("GlosaryBtn");
			Assert.Equal("barrio: Parte de un pueblo o ciudad.\ncomunidad: Grupo de personas que viven juntas.", Text("GlosaryTxtBox"));
			phone.Tap("GlosaryBtn");
			Assert.Null(phone.View<View>("GlosaryTxtBox"));
		}

		[Fact]
		public void TheInvestigationsTabsAndBlocksOpenAndCloseEachOther()
		{
			Open("ana", "secreto", "Estudios Sociales 5", 1);
			phone.Tap("ihBloqueNvl3Init3");
			Assert.Equal("Su cultura vive en nuestras palabras.", Text("ihBloqueNvl3Txt"));

			phone.Tap("ImgIhBloqueNvl2");
			Assert.Equal("Una carta de 1510 describe un yucayeque.", Text("IhBloqueNvl2Txt"));
			// F closes the expanded block and shows its history text. FCLose removes that view
			// again.
			phone.Tap("F");
			Assert.Null(phone.View<View>("IHBloque2Expanded"));
			Assert.Equal("El cacique recibió a los visitantes.", Text("testcontent"));
			phone.Tap("FCLose");
			Assert.Null(phone.View<View>("HistoryOpen"));
			phone.Tap("ImgIhBloqueNvl2");
			phone.Tap("Cerrar");
			Assert.Null(phone.View<View>("IHBloque2Expanded"));
			Assert.NotNull(phone.View<View>("ImgIhBloqueNvl2"));
		}

		[Fact]
		public void TheFlyOutMailsReopeningThePageShownAndLeavesTheBook()
		{
			Open("ana", "secreto", "Estudios Sociales 5", 2);
			// One next from topic 2 shows vidasparaLaHISTORIA, the page the mail must leave on
			// screen.
			phone.Tap("nextBtn");
			DeviceHost.Home();
			phone.Tap("edufont");
			Assert.Equal("Coming Soon", DeviceHost.Toasts.Last());

			phone.Tap("edupagenote");
			// The mail leaves as a SEND intent of type message/rfc822, while the reader stays on
			// the same page.
			Assert.Equal("android.intent.action.SEND message/rfc822", DeviceHost.SentIntents.Single().ToString());
			Assert.IsType<SocialesBook>(phone.Current);
			Assert.Equal("vidasparaLaHISTORIA", Template());

			DeviceHost.Home();
			phone.Tap("eduleavebook");
			Assert.IsType<ChapterListActivity>(phone.Current);
		}

		[Fact]
		public void TheTeachersEditionShowsThePagesGuide()
		{
			// The teacher account downloads the teacher's edition, whose pages carry
			// BtnMaestroEsp.
			Open("maestra", "docente", "Estudios Sociales 5 (Guía del docente)", 1);
			phone.Tap("BtnMaestroEsp");
			Assert.Equal("Guía de Maestro", Text("CerrarTeacherGuide"));
			// This page's guide has no ConceptBtn. InitialBtn reveals its text.
			Assert.Null(phone.View<View>("ConceptBtn"));
			phone.Tap("InitialBtn");
			Assert.Equal("Muestre una fuente.", Text("InitialTxt"));

			phone.Tap("CerrarTeacherGuide");
			Assert.Null(phone.View<View>("GuiasMaestro"));
			// After the guide is closed, the next page shows the guide button again.
			phone.Tap("nextBtn");
			Assert.NotNull(phone.View<View>("BtnMaestroEsp"));
		}
	}
}
