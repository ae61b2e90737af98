/*
 * Renders forms 1 to 3 through four 1099-INT print classes and reads the PDFs back with PdfPig.
 * Page contents are checked by counting exact "Recipient<n>" words. The physical print tests send
 * jobs to the local print queue. They then poll lpstat and the ~/PDF folder until output appears,
 * and compare word positions in the printed files with the same forms rendered directly. Those
 * tests need lp, lpstat and a printer that writes there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using FireFormInterfaces.Forms2026;
using FireFormPDF.Forms2026;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace FireForm.Tests
{
	public class PrintTests
	{
		/// <summary>
		/// Each row pairs an instance with its FORMS_PER_PAGE; the tests below treat any value
		/// other than 1 as two forms a page.
		/// </summary>
		public static IEnumerable<object[]> PrintClasses => new[]
		{
			new object[] { new Print_1099INT_2026_Backer_FrVwing(), Print_1099INT_2026_Backer_FrVwing.FORMS_PER_PAGE },
			new object[] { new Print_1099INT_2026_Copy2_Output(), Print_1099INT_2026_Copy2_Output.FORMS_PER_PAGE },
			new object[] { new Print_5120_1099INT_2026_OUTPUT(), Print_5120_1099INT_2026_OUTPUT.FORMS_PER_PAGE },
			new object[] { new Print_5121_1099INT_2026_OUTPUT(), Print_5121_1099INT_2026_OUTPUT.FORMS_PER_PAGE },
		};

		private static List<Page> Pages(Stream pdf)
		{
			return PdfDocument.Open(pdf).GetPages().ToList();
		}

		private static string Words(Page page)
		{
			// Joining words with spaces lets values of several words, such as "First Bank 3", be
			// found with Contains.
			return string.Join(" ", page.GetWords().Select(w => w.Text));
		}

		private static string[] PageTexts(Stream pdf)
		{
			return Pages(pdf).Select(Words).ToArray();
		}

		/// <summary>
		/// Asserts which of forms 1 to 3 each page holds, by recipient.
		/// </summary>
		private static void AssertRecipients(string[] pages, params int[][] formsOnPage)
		{
			Assert.Equal(formsOnPage.Length, pages.Length);
			for (int p = 0; p < pages.Length; p++)
			{
				for (int id = 1; id <= 3; id++)
				{
					// Compares counts for each id. For example, expected page { 1, 2 } needs one
					// Recipient1, one Recipient2 and no Recipient3.
					Assert.Equal(formsOnPage[p].Count(f => f == id), pages[p].Split(' ').Count(w => w == "Recipient" + id));
				}
			}
		}

		[Theory]
		[MemberData(nameof(PrintClasses))]
		public void PrintToPdfFillsFormsPerPageWithEachFormsValues(IPrint print, int formsPerPage)
		{
			var pages = PageTexts(print.PrintToPDF(Forms.List(1, 2, 3), new PrintParameters { FormKind = PrintParameters.FormKindEnum.Copy }));

			if (formsPerPage == 1)
			{
				// Three forms at one a page give three pages; at two a page they give two pages,
				// the last half filled.
				AssertRecipients(pages, new[] { 1 }, new[] { 2 }, new[] { 3 });
			}
			else
			{
				AssertRecipients(pages, new[] { 1, 2 }, new[] { 3 });
			}
			Assert.Contains("First Bank 3", pages.Last());
			// Form(3)'s amount, 1000 + 3 + 0.5, must be printed with two decimals.
			Assert.Contains("1003.50", pages.Last());
			Assert.Contains("123-45-6783", pages.Last());
			// Padding with spaces lets a lone "X" word match even when it is the first or last
			// word on the page.
			Assert.Contains(" X ", " " + pages.Last() + " ");
		}

		[Fact]
		public void OriginalPutsOneRecipientInEverySlotOfAPage()
		{
			// Original on this class repeats each form in both slots of its own page, which gives
			// three pages for three forms.
			var pages = PageTexts(new Print_5120_1099INT_2026_OUTPUT().PrintToPDF(Forms.List(1, 2, 3), new PrintParameters { FormKind = PrintParameters.FormKindEnum.Original }));

			AssertRecipients(pages, new[] { 1, 1 }, new[] { 2, 2 }, new[] { 3, 3 });
		}

		[Fact]
		public void DraftAndDefaultDataStandOnEveryPage()
		{
			var parameters = new PrintParameters
			{
				FormKind = PrintParameters.FormKindEnum.Copy,
				IsDraft = true,
				DefaultData = new List<FieldData>
				{
					new FieldData { Name = "PAYERS_contact_name_#1", Value = "Contact1" },
					new FieldData { Name = "PAYERS_contact_name_#2", Value = "Contact2" },
				},
			};
			var pdfPages = Pages(new Print_5121_1099INT_2026_OUTPUT().PrintToPDF(Forms.List(1, 2, 3), parameters));
			var pages = pdfPages.Select(Words).ToArray();

			// Three forms at two a page give two pages.
			Assert.Equal(2, pages.Length);
			// The stamp is set at 45 degrees, so its letters do not make up one word.
			Assert.All(pdfPages, p => Assert.Contains("DRAFT", p.Text));
			Assert.Contains("Contact1", pages[0]);
			Assert.Contains("Contact2", pages[0]);
			// The second page holds only form 3, so only the first slot's default, Contact1,
			// appears there.
			Assert.Contains("Contact1", pages[1]);
			Assert.DoesNotContain("Contact2", pages[1]);
			// Default PrintParameters have IsDraft unset, so no stamp is printed.
			Assert.DoesNotContain("DRAFT", Pages(new Print_5121_1099INT_2026_OUTPUT().PrintToPDF(Forms.List(1), new PrintParameters()))[0].Text);
		}

		[Fact]
		public void AListWithoutA1099IntFormIsRefused()
		{
			var print = new Print_1099INT_2026_Copy2_Output();
			var noForms = new List<object> { "not a form" };

			// Both PrintToPDF and Print must refuse a list that has no 1099-INT form, with the
			// same message.
			Assert.Equal("No printable forms found", Assert.Throws<Exception>(() => print.PrintToPDF(noForms, new PrintParameters())).Message);
			Assert.Equal("No printable forms found", Assert.Throws<Exception>(() => print.Print(noForms, new PrintParameters())).Message);
		}

		/// <summary>
		/// Waits for the cups-pdf printer to finish its jobs and returns the new files in ~/PDF.
		/// </summary>
		private static List<string> Printed(HashSet<string> before, int jobs)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			var watch = Stopwatch.StartNew();
			while (true)
			{
				// lpstat -o lists queued jobs, so empty output means the queue is empty.
				var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-o") { RedirectStandardOutput = true });
				bool queued = lpstat.StandardOutput.ReadToEnd().Trim().Length > 0;
				lpstat.WaitForExit();
				var files = Directory.GetFiles(folder).Where(f => !before.Contains(f)).ToList();
				// Stops once nothing is queued and enough new files exist, or after 90 seconds; a
				// timeout then shows up as a wrong file count in the caller's assertions.
				if ((!queued && files.Count >= jobs) || watch.Elapsed > TimeSpan.FromSeconds(90))
				{
					return files;
				}
				Thread.Sleep(250);
			}
		}

		private static HashSet<string> PrintedBefore()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			// Before the first job the folder may not exist, so an empty set is used.
			return new HashSet<string>(Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]);
		}

		[Theory]
		[MemberData(nameof(PrintClasses))]
		public void SequentialPrintsOneMovedAndScaledJob(IPrint print, int formsPerPage)
		{
			var parameters = new PrintParameters
			{
				PrintType = PrintParameters.PrintTypeEnum.Sequential,
				PrePrintedOffset = new PointF(10, 20),
				PrePrintedSizeOffset = new SizeF(-61.2f, -79.2f),
			};
			var before = PrintedBefore();
			((IPhysicalPrint)print).Print(Forms.List(1, 2, 3), parameters);
			var files = Printed(before, 1);

			Assert.Single(files);
			var printed = Pages(File.OpenRead(files[0]));
			// The same parameters through PrintToPDF give the layout before moving and scaling,
			// used as the reference.
			var unmoved = Pages(print.PrintToPDF(Forms.List(1, 2, 3), parameters));
			Assert.Equal(3, printed.Count);
			for (int p = 0; p < 3; p++)
			{
				// Original: each page holds one recipient in each of its formsPerPage slots.
				Assert.Equal(formsPerPage, printed[p].GetWords().Count(w => w.Text == "Recipient" + (p + 1)));
				var word = printed[p].GetWords().First(w => w.Text == "Recipient" + (p + 1)).BoundingBox;
				var original = unmoved[p].GetWords().First(w => w.Text == "Recipient" + (p + 1)).BoundingBox;
				// Scaled by 0.9 (612 - 61.2 wide, 792 - 79.2 high) with the top left corner moved to (10, 20).
				Assert.Equal(0.9 * original.Left + 10, word.Left, 0.5);
				// PDF y runs upward from the bottom, so for an original bottom of 700 the expected
				// bottom is 630 + 772 - 712.8 = 689.2, within 0.5 points.
				Assert.Equal(0.9 * original.Bottom + 792 - 20 - 0.9 * 792, word.Bottom, 0.5);
			}
		}

		[Fact]
		public void RandomAccessPrintsOneJobAPage()
		{
			var before = PrintedBefore();
			// Copy puts two forms on a page, so three forms give two pages and thus two jobs.
			new Print_5120_1099INT_2026_OUTPUT().Print(Forms.List(1, 2, 3), new PrintParameters
			{
				FormKind = PrintParameters.FormKindEnum.Copy,
				PrintType = PrintParameters.PrintTypeEnum.RandomAccess,
			});
			var files = Printed(before, 2);

			// The order of GetFiles is not fixed, so files are sorted with the page lacking
			// Recipient3 first.
			var pages = files.Select(f => PageTexts(File.OpenRead(f))).OrderBy(p => p[0].Contains("Recipient3")).ToList();
			Assert.Equal(2, pages.Count);
			AssertRecipients(pages[0], new[] { 1, 2 });
			AssertRecipients(pages[1], new[] { 3 });
		}
	
		[Fact]
		public void AFailedLpIsReportedAndTheFilesAreDeletedAnyway()
		{
			string file = Path.GetTempFileName();
			using (var pdf = File.Create(file))
			{
				// A real rendered PDF is written to the temp file for Render to send to lp.
				new Print_1099INT_2026_Backer_FrVwing().PrintToPDF(Forms.List(1), new PrintParameters()).CopyTo(pdf);
			}
			// lp then finds no scheduler, and so no destination.
			Environment.SetEnvironmentVariable("CUPS_SERVER", "/nonexistent/cups.sock");
			try
			{
				var render = new FireFormPDF.Forms2026.R_1099INT_2026.Render(new List<string> { file }, PointF.Empty, SizeF.Empty);
				// The exception must carry lp's exit code of 1.
				Assert.Contains("lp exited with 1", Assert.Throws<Exception>(() => render.PrintPdf()).Message);
			}
			finally
			{
				// Cleared in finally so that later print tests reach the real scheduler.
				Environment.SetEnvironmentVariable("CUPS_SERVER", null);
			}
			// Render deletes the files it was given even though lp failed.
			Assert.False(File.Exists(file));
		}
	}
}
