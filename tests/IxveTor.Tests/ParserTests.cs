/*
 * Checks myParser's results on fixed inputs. It covers a book path turned into a folder under the
 * phone's storage, book text turned into HTML, a colour chosen per course name, and accent
 * stripping.
 */
using System;
using IxveTor.Classes;
using Xunit;

namespace IxveTor.Tests
{
	public class ParserTests
	{
		readonly myParser parser = new myParser();

		[Fact]
		public void ABookPathBecomesItsFolderOnExternalStorage()
		{
			using (var phone = new Phone())
			{
				Assert.Equal(phone.Storage + "/.ValreTra/Books/XML/Ciencias/G5/",
					parser.ParseForSearch("ms-appdata:///local/Books/XML/Ciencias/G5/", string.Empty));
				// Both a null path and a null course give an empty string rather than throwing.
				Assert.Equal(string.Empty, parser.ParseForSearch(null, null));
			}
		}

		[Fact]
		public void BookTextBecomesHtml()
		{
			// Both a CRLF pair and a bare LF become a single <br/>.
			Assert.Equal("uno<br/>dos<br/><b><font color='#A6CC4A'>Título</font></b> <b>Sub</b>",
				parser.ParseForSearch("uno\r\ndos\nǢæƁTítuloǢǣƁ ǢæƇSubǢǣƇ", "Ciencia"));
			// An image tag keeps only its src, single-quoted, and is closed with </img>. A tag
			// already in that form passes unchanged.
			Assert.Equal("a <img src='/x/p.png'></img> b <img src='q.png'></img>",
				parser.ParseForSearch("a <IMG class=\"f\" src=\"/x/p.png\"/> b <img src='q.png'></img>", null));
		}

		/// <summary>
		/// A course with no listed colour and a null course both fall back to #000000.
		/// </summary>
		[Theory]
		[InlineData("Matemáticas", "#8E3792")]
		[InlineData("ESTUDIOS SOCIALES", "#004A8F")]
		[InlineData("Arte", "#000000")]
		[InlineData(null, "#000000")]
		public void EachCourseHasItsColour(string course, string colour)
		{
			Assert.Equal(colour, parser.DetermineColorByCourse(course));
		}

		[Fact]
		public void AccentsAreRemoved()
		{
			Assert.Equal("Espanol Matematicas", myParser.RemoveAccents("Español Matemáticas"));
			Assert.Equal("ciencias", parser.RemoveDiacritics("ciencias"));
		}
	}
}
