/*
 * Drives the converter's window end to end. Run starts main.Main and runs the test body from the
 * first Application.Idle event, then closes the main form so Main can return. Click answers the
 * modal dialogs that a button opens by polling the open forms from a timer. The tests check the
 * layout, the boxes filled from a chosen file, the exact RTF bytes written, and the error messages
 * shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

// One class, so that no two tests run the program at once.
public class ConverterTests {
	/// <summary>
	/// Latin-1 maps each character to one byte, as PythonFile reads and writes, so é in the
	/// expected output is a single byte.
	/// </summary>
	static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty temporary folder.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public ConverterTests() {
		Directory.CreateDirectory(folder);
	}

	/// <summary>
	/// Starts the program as it starts itself, runs drive once its window is up, then closes it.
	/// </summary>
	static void Run(Action drive) {
		Exception failure = null;
		EventHandler idle = null;
		idle = (sender, e) => {
			// The handler removes itself first, so drive runs only once although Idle fires again
			// while drive pumps messages.
			Application.Idle -= idle;
			try {
				drive();
			} catch (Exception ex) {
				// An exception thrown inside an Idle handler would reach the message loop, not the
				// test. It is kept here and rethrown with its original stack once Main returns.
				failure = ex;
			}
			((Form)main.MainForm).Close();
		};
		Application.Idle += idle;
		// Main returns only after the handler closes the main form.
		Assert.Equal(0, main.Main());
		if (failure != null) {
			ExceptionDispatchInfo.Capture(failure).Throw();
		}
	}

	/// <summary>
	/// Clicks the button, and answers the dialog that the click opens (under Mono, a Form).
	/// </summary>
	static void Click(object button, Action<Form> answer) {
		// PerformClick does not return until the modal dialog closes, so the dialog has to be
		// answered from this UI-thread timer, whose ticks run inside the dialog's message loop.
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += (sender, e) => {
			Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main.MainForm && f.Visible);
			if (dialog != null) {
				// The timer is stopped before answering, so answer is called for one dialog only.
				timer.Dispose();
				answer(dialog);
			}
		};
		timer.Start();
		((Button)button).PerformClick();
		// This also stops the timer when the click opened no dialog.
		timer.Dispose();
	}

	static string ClickForMessage(object button) {
		string message = null;
		Click(button, box => {
			// The text is read from a private field of Mono's message box form.
			message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
			box.Close();
		});
		return message;
	}

	static string Text(object control) {
		return ((Control)control).Text;
	}

	static void Fill(string filename, string title, string author, string output) {
		((Control)main.FilenameBox).Text = filename;
		((Control)main.TitleBox).Text = title;
		((Control)main.AuthorBox).Text = author;
		((Control)main.OutputFilenameBox).Text = output;
	}

	[Fact]
	public void StartShowsTheConverterWindow() {
		Run(() => {
			Form form = (Form)main.MainForm;
			Assert.Equal("Gutenburg Converter", form.Text);
			Assert.Equal(new[] { "Filename", "Title", "Author", "Saved as...", "Font", "Style" }, form.Controls.OfType<Label>().Select(l => l.Text));
			object[] boxes = { main.FilenameBox, main.TitleBox, main.AuthorBox, main.OutputFilenameBox, main.FontBox, main.JustifiedBox };
			// Each box's Top must be its label's Top minus 3, row by row in order. For example, a
			// label at Top 10 needs its box at Top 7.
			Assert.Equal(form.Controls.OfType<Label>().Select(l => l.Top - 3), boxes.Select(b => ((Control)b).Top));
			Assert.All(boxes.Take(4), b => Assert.IsType<TextBox>(b));
			Assert.Equal(new object[] { "Roman", "Swiss" }, ((ComboBox)main.FontBox).Items.Cast<object>());
			Assert.Equal("Roman", ((ComboBox)main.FontBox).SelectedItem);
			Assert.Equal(new object[] { "Justified", "Not Justified" }, ((ComboBox)main.JustifiedBox).Items.Cast<object>());
			Assert.Equal("Justified", ((ComboBox)main.JustifiedBox).SelectedItem);
			Assert.Equal("Convert", Text(main.ExecuteButton));
			Assert.Equal("...", Text(main.FileOpenButton));
			Control[] controls = form.Controls.Cast<Control>().ToArray();
			foreach (Control control in controls) {
				Assert.True(form.ClientRectangle.Contains(control.Bounds), control.Text + " lies outside the window");
				Assert.DoesNotContain(controls, other => other != control && other.Bounds.IntersectsWith(control.Bounds));
			}
		});
	}

	[Theory]
	[InlineData("The Project Gutenberg EBook of Pride and Prejudice,\nby Jane Austen\n", "Pride and Prejudice", "Jane Austen")]
	[InlineData("The Project Gutenberg EBook of Emma, by Jane Austen\n\n", "Emma", "Jane Austen ")]
	public void BrowseFillsTheBoxesFromTheChosenFile(string header, string title, string author) {
		string book = Path.Combine(folder, "book.txt");
		File.WriteAllText(book, header + "Chapter 1\n");
		Run(() => {
			Click(main.FileOpenButton, dialog => {
				// The editable file name combo is searched among the dialog's controls and their
				// children.
				Control name = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c }))
					.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
				name.Text = book;
				dialog.AcceptButton.PerformClick();
			});
			// A second, cancelled browse must leave the values from the first choice in place.
			Click(main.FileOpenButton, dialog => dialog.CancelButton.PerformClick());
			Assert.Equal(book, Text(main.FilenameBox));
			Assert.Equal(title, Text(main.TitleBox));
			Assert.Equal(author, Text(main.AuthorBox));
			// The output name is the input's name with .rtf, in the same folder.
			Assert.Equal(Path.Combine(folder, "book.rtf"), Text(main.OutputFilenameBox));
		});
	}

	[Theory]
	[InlineData("Swiss", "Not Justified", "\\fswiss", "\\ql")]
	[InlineData("Roman", "Justified", "\\froman", "\\qj")]
	public void ConvertWritesTheRtfFile(string font, string style, string family, string alignment) {
		string book = Path.Combine(folder, "emma.txt");
		string output = Path.Combine(folder, "emma.rtf");
		File.WriteAllBytes(book, Latin1.GetBytes("The Project Gutenberg EBook of Emma, by Jane Austen\n\nEmma Woodhouse, handsome, clever, and rich {sic},\nwith a comfortable home \\ caf\u00e9\n"));
		Run(() => {
			Form form = (Form)main.MainForm;
			Fill(book, "Emma {I}", "Jane Austen", output);
			((ComboBox)main.FontBox).SelectedItem = font;
			((ComboBox)main.JustifiedBox).SelectedItem = style;
			StringBuilder titles = new StringBuilder();
			// Each title change is recorded, so the progress texts and their order are checked.
			form.TextChanged += (sender, e) => titles.Append(form.Text + ";");
			((Button)main.ExecuteButton).PerformClick();
			Assert.Equal("Processing line number 2;Saving file;Gutenburg Converter;", titles.ToString());
			// After a successful conversion, all four text boxes are emptied.
			Assert.All(new[] { main.FilenameBox, main.TitleBox, main.AuthorBox, main.OutputFilenameBox }, box => Assert.Equal("", Text(box)));
		});
		// Braces and backslashes come out escaped, é stays one byte, text lines are joined with
		// spaces, and a blank line becomes \par.
		Assert.Equal(Latin1.GetBytes("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057{\\fonttbl{\\f0" + family + ";}}\n{\\info{\\title Emma \\{I\\}}{\\author Jane Austen}}\n" + alignment + "\nThe Project Gutenberg EBook of Emma, by Jane Austen \\par\n\\par\n Emma Woodhouse, handsome, clever, and rich \\{sic\\}, with a comfortable home \\\\ caf\u00e9 \n}"), File.ReadAllBytes(output));
	}

	[Fact]
	public void ConvertSaysWhyItCannotAndKeepsTheBoxes() {
		string book = Path.Combine(folder, "book.txt");
		string output = Path.Combine(folder, "book.rtf");
		File.WriteAllText(book, "The Project Gutenberg EBook of Emma, by Jane Austen\n");
		Run(() => {
			// When the input file is missing, a message is shown, no output is written and the
			// boxes are kept.
			Fill(Path.Combine(folder, "missing.txt"), "Emma", "Jane Austen", output);
			Assert.Equal("Invalid or missing file", ClickForMessage(main.ExecuteButton));
			Assert.False(File.Exists(output));
			Assert.Equal("Emma", Text(main.TitleBox));

			// The output folder does not exist, so the output file cannot be created.
			string unwritable = Path.Combine(folder, "no such folder", "book.rtf");
			Fill(book, "Emma", "Jane Austen", unwritable);
			Assert.Equal("Unable to create file to save", ClickForMessage(main.ExecuteButton));
			Assert.Equal(new[] { book, "Emma", "Jane Austen", unwritable }, new[] { main.FilenameBox, main.TitleBox, main.AuthorBox, main.OutputFilenameBox }.Select(Text));
		});
	}
}
