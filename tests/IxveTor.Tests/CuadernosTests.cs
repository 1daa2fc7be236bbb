/*
 * Drives the workbook reader with one Phone per test. The constructor starts the portal and
 * downloads one book for an account. Each test then opens a topic through Open, and Page reads the
 * screen into a one-line summary that the assertions compare. The expected strings give the page
 * letter and title, then the file names of each visible bitmap in screen order, so any change in
 * which images show, or in their order, breaks them.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The workbook reader on ana's Cuaderno, downloaded from the service stand-in and opened from the chapter list.</summary>
	public sealed class CuadernosTests : IDisposable
	{
		readonly Phone phone = new Phone();

		public CuadernosTests()
		{
			phone.StartPortal();
			phone.LookUpAndDownload("ana", "secreto", 1);
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>
		/// The chapter list is opened only when it is not already the current screen, so Open still
		/// works after the menu button has returned to that list.
		/// </summary>
		void Open(int chapter, int topic)
		{
			if (!(phone.Current is ChapterListActivity))
				phone.OpenBook();
			phone.OpenTopic<CuadernosActivity>(chapter, topic);
		}

		/// <summary>The page's letter and title, then the images on screen: the header first.</summary>
		string Page()
		{
			// Image views with no bitmap are dropped, so empty image slots add no blank names to
			// the summary.
			var images = DeviceHost.Visible(phone.Current.ContentView).OfType<ImageView>().Where(i => i.ImageBitmap != null);
			return phone.View<TextView>("cuadernoContentPageLetter").Text + " " + phone.View<TextView>("cuadernoContentPageText").Text
				+ ": " + string.Join(" ", images.Select(i => Path.GetFileName(i.ImageBitmap.Path)));
		}

		[Fact]
		public void PagingRunsThroughEachStyleAndAcrossChapters()
		{
			Open(0, 0);
			string[] chapter1 =
			{
				"A Repaso de la celula: 1.png c1.png c2.png",
				"B Los organos: 2.png a1.png a2.png a3.png",
				"C Cuento: la gota viajera: 3.png",
				"D Practica de la celula: 1.png d1.png",
			};
			Assert.Equal(chapter1[0], Page());
			foreach (string page in chapter1.Skip(1))
			{
				phone.Tap("imgBtncuadernoNext");
				Assert.Equal(page, Page());
			}

			// Next on chapter 1's last page moves to chapter 2's first page. A second Next leaves
			// that page unchanged.
			phone.Tap("imgBtncuadernoNext");
			Assert.Equal("A Partes de la planta: 1.png p1.png", Page());
			phone.Tap("imgBtncuadernoNext");
			Assert.Equal("A Partes de la planta: 1.png p1.png", Page());

			foreach (string page in chapter1.Reverse())
			{
				phone.Tap("imgBtncuadernoBack");
				Assert.Equal(page, Page());
			}
			// Back on the first page of chapter 1 leaves it shown.
			phone.Tap("imgBtncuadernoBack");
			Assert.Equal(chapter1[0], Page());
		}

		[Fact]
		public void TheFlyOutLeavesSendsByEmailOrSaysComingSoon()
		{
			Open(0, 1);
			phone.Tap("imgBtncuadernoNext");
			DeviceHost.Home();
			// After Home, each of these four flyout items adds one "Coming Soon" toast, so the
			// last four toasts are checked.
			foreach (string item in new[] { "cuadernoSTBtncuadernos", "cuadernoSTBtncoaching", "cuadernoStbtnChat", "cuadernoStBtnaudio" })
				phone.Tap(item);
			Assert.Equal(Enumerable.Repeat("Coming Soon", 4), DeviceHost.Toasts.TakeLast(4));

			phone.Tap("cuadernoStBtnemail");
			Intent email = Assert.Single(DeviceHost.SentIntents);
			Assert.Equal((Intent.ActionSend, "message/rfc822"), (email.Action, email.Type));
			// Sending the email leaves the reader on the page that Next reached from topic 1.
			Assert.Equal("C Cuento: la gota viajera: 3.png", Page());

			DeviceHost.Home();
			phone.Tap("cuadernoStbtnmenu");
			Assert.IsType<ChapterListActivity>(phone.Current);
			Open(1, 0);
			Assert.Equal("A Partes de la planta: 1.png p1.png", Page());
		}
	}
}
