/*
 * Builds a Windows Forms window that turns a plain text file into an RTF document, running every
 * step through IronPython runtime calls. Main registers the module and runs Initialize, which
 * loads the Forms and Drawing assemblies and lays out six rows of label and input plus a Convert
 * button. It then wires the two Click events and blocks in Application.Run. The browse handler
 * fills the filename, output name, title and author boxes by parsing the file's first two lines.
 * The Convert handler reads the boxes, builds the whole RTF text in memory and writes it in one
 * call. All module state lives in static fields, read and written by symbol id through
 * TryGetExtraValue and TrySetExtraValue.
 */
using System;
using IronPython.Runtime;
using System.Collections;
using IronPython.Runtime.Calls;
using IronPython.Runtime.Operations;
using IronPython.Compiler;

/// <summary>
/// Module globals are static fields, so Initialize, every handler and the two lookup methods all
/// see one shared set of values. A second instance of main would share the same values rather than
/// get its own.
/// </summary>
[PythonType(typeof(IronPython.Runtime.Dict))]
public class main : CompiledModule {
	/// <summary>
	/// Fixed ids are compared straight against name.Id and are never computed in the static
	/// constructor. DocSymbolId and NameSymbolId route __doc__ and __name__ in the lookup methods.
	/// WriteSymbolId and ReadlineSymbolId pick the file methods that the handlers call.
	/// </summary>
	const int DocSymbolId = 76;
	const int NameSymbolId = 54;
	const int WriteSymbolId = 101;
	const int ReadlineSymbolId = 102;

	/// <summary>
	/// Every Ops call below passes this module as caller context and as the place where
	/// CheckInitializedOrBuiltin checks names. It must therefore be set before Initialize or any
	/// handler runs.
	/// </summary>
	[PythonHiddenField]
	public static PythonModule myModule__py;

	/// <summary>
	/// __doc__, open and str are wrappers, not plain objects. Each use reads CurrentValue at that
	/// moment, so the handlers call whatever value the module names open and str hold when a click
	/// happens.
	/// </summary>
	public static BuiltinWrapper __doc__;
	public static object __name__;
	/// <summary>
	/// Module-level names start as null. The Forms and Drawing names such as Form, Button, Point,
	/// TextBox and MessageBox are assigned only through TrySetExtraValue, so they depend on the
	/// star imports in Initialize having run.
	/// </summary>
	public static object clr;
	public static object XBoxes;
	public static object XLabels;
	public static object BoxWidth;
	/// <summary>
	/// Holds the function object wrapping GetYBody, not a number; callers invoke it through
	/// Ops.CallWithContext.
	/// </summary>
	public static object GetY;
	public static object MainForm;
	public static object Form;
	public static object font;
	public static object Font;
	public static object Size;
	public static object ExecuteButton;
	public static object Button;
	public static object Point;
	public static object FilenameBox;
	public static object TextBox;
	public static object FilenameLabel;
	public static object Label;
	public static object FileOpenButton;
	public static object TitleBox;
	public static object TitleLabel;
	public static object AuthorBox;
	public static object AuthorLabel;
	public static object OutputFilenameBox;
	public static object OutputFilenameLabel;
	public static object FontBox;
	public static object ComboBox;
	public static object ComboBoxStyle;
	/// <summary>
	/// The fonts and options tuples feed the two drop-down lists. The font and option names keep
	/// the last loop value once the loops finish.
	/// </summary>
	public static object fonts;
	public static object FontLabel;
	public static object JustifiedBox;
	public static object options;
	public static object option;
	public static object JustifiedLabel;
	public static object openfileclick;
	/// <summary>
	/// ClickBody calls progress and saving by module name, so rebinding either name changes what
	/// runs during a conversion.
	/// </summary>
	public static object progress;
	public static object saving;
	public static object click;
	public static object Application;
	public static object OpenFileDialog;
	public static BuiltinWrapper open;
	public static BuiltinWrapper str;
	public static object MessageBox;
	public static object DialogResult;
	/// <summary>
	/// Every symbol_ field holds an interned id set once in the static constructor. Each attribute
	/// access rebuilds a SymbolId from the int with new SymbolId(...).
	/// </summary>
	static int symbol_AddReferenceByPartialName;
	/// <summary>
	/// The layout numbers and small integers are boxed once as objects, because the Ops helpers
	/// take and return object.
	/// </summary>
	internal static readonly object XBoxesInitial;
	internal static readonly object Int10;
	internal static readonly object BoxWidthInitial;
	internal static readonly object YOffset;
	internal static readonly object RowHeight;
	static int symbol_Text;
	internal static readonly object FormWidth;
	internal static readonly object FormHeight;
	static int symbol_Size;
	internal static readonly object ExecuteButtonX;
	internal static readonly object ExecuteButtonY;
	static int symbol_Location;
	static int symbol_Controls;
	static int symbol_Add;
	internal static readonly object Int0;
	static int symbol_Width;
	internal static readonly object Int3;
	internal static readonly object Int1;
	internal static readonly object Int2;
	internal static readonly object Int4;
	static int symbol_DropDownList;
	static int symbol_DropDownStyle;
	static int symbol_Items;
	static int symbol_SelectedItem;
	internal static readonly object Int5;
	static int symbol_ShowDialog;
	static int symbol_OK;
	static int symbol_FileName;
	static int symbol_close;
	static int symbol_find;
	static int symbol_lower;
	static int symbol_replace;
	static int symbol_Show;
	static int symbol_Click;
	static int symbol_Run;
	static int symbol_clr;
	static int symbol_XBoxes;
	static int symbol_XLabels;
	static int symbol_BoxWidth;
	static int symbol_GetY;
	static int symbol_MainForm;
	static int symbol_Form;
	static int symbol_font;
	static int symbol_Font;
	static int symbol_ExecuteButton;
	static int symbol_Button;
	static int symbol_Point;
	static int symbol_FilenameBox;
	static int symbol_TextBox;
	static int symbol_FilenameLabel;
	static int symbol_Label;
	static int symbol_FileOpenButton;
	static int symbol_TitleBox;
	static int symbol_TitleLabel;
	static int symbol_AuthorBox;
	static int symbol_AuthorLabel;
	static int symbol_OutputFilenameBox;
	static int symbol_OutputFilenameLabel;
	static int symbol_FontBox;
	static int symbol_ComboBox;
	static int symbol_ComboBoxStyle;
	static int symbol_fonts;
	static int symbol_FontLabel;
	static int symbol_JustifiedBox;
	static int symbol_options;
	static int symbol_option;
	static int symbol_JustifiedLabel;
	static int symbol_openfileclick;
	static int symbol_progress;
	static int symbol_saving;
	static int symbol_click;
	static int symbol_Application;
	static int symbol_OpenFileDialog;
	static int symbol_open;
	static int symbol_str;
	static int symbol_MessageBox;
	static int symbol_DialogResult;
	public static SymbolId[] ExtraKeysCache;

	/// <summary>
	/// Interns every attribute and global name once, so later lookups compare ints instead of
	/// strings. The runtime runs this static constructor before Main first touches the class, so
	/// the ids are ready before Initialize.
	/// </summary>
	static main() {
		symbol_AddReferenceByPartialName = SymbolTable.StringToId("AddReferenceByPartialName").Id;
		symbol_Text = SymbolTable.StringToId("Text").Id;
		symbol_Size = SymbolTable.StringToId("Size").Id;
		symbol_Location = SymbolTable.StringToId("Location").Id;
		symbol_Controls = SymbolTable.StringToId("Controls").Id;
		symbol_Add = SymbolTable.StringToId("Add").Id;
		symbol_Width = SymbolTable.StringToId("Width").Id;
		symbol_DropDownList = SymbolTable.StringToId("DropDownList").Id;
		symbol_DropDownStyle = SymbolTable.StringToId("DropDownStyle").Id;
		symbol_Items = SymbolTable.StringToId("Items").Id;
		symbol_SelectedItem = SymbolTable.StringToId("SelectedItem").Id;
		symbol_ShowDialog = SymbolTable.StringToId("ShowDialog").Id;
		symbol_OK = SymbolTable.StringToId("OK").Id;
		symbol_FileName = SymbolTable.StringToId("FileName").Id;
		symbol_close = SymbolTable.StringToId("close").Id;
		symbol_find = SymbolTable.StringToId("find").Id;
		symbol_lower = SymbolTable.StringToId("lower").Id;
		symbol_replace = SymbolTable.StringToId("replace").Id;
		symbol_Show = SymbolTable.StringToId("Show").Id;
		symbol_Click = SymbolTable.StringToId("Click").Id;
		symbol_Run = SymbolTable.StringToId("Run").Id;
		symbol_clr = SymbolTable.StringToId("clr").Id;
		symbol_XBoxes = SymbolTable.StringToId("XBoxes").Id;
		symbol_XLabels = SymbolTable.StringToId("XLabels").Id;
		symbol_BoxWidth = SymbolTable.StringToId("BoxWidth").Id;
		symbol_GetY = SymbolTable.StringToId("GetY").Id;
		symbol_MainForm = SymbolTable.StringToId("MainForm").Id;
		symbol_Form = SymbolTable.StringToId("Form").Id;
		symbol_font = SymbolTable.StringToId("font").Id;
		symbol_Font = SymbolTable.StringToId("Font").Id;
		symbol_ExecuteButton = SymbolTable.StringToId("ExecuteButton").Id;
		symbol_Button = SymbolTable.StringToId("Button").Id;
		symbol_Point = SymbolTable.StringToId("Point").Id;
		symbol_FilenameBox = SymbolTable.StringToId("FilenameBox").Id;
		symbol_TextBox = SymbolTable.StringToId("TextBox").Id;
		symbol_FilenameLabel = SymbolTable.StringToId("FilenameLabel").Id;
		symbol_Label = SymbolTable.StringToId("Label").Id;
		symbol_FileOpenButton = SymbolTable.StringToId("FileOpenButton").Id;
		symbol_TitleBox = SymbolTable.StringToId("TitleBox").Id;
		symbol_TitleLabel = SymbolTable.StringToId("TitleLabel").Id;
		symbol_AuthorBox = SymbolTable.StringToId("AuthorBox").Id;
		symbol_AuthorLabel = SymbolTable.StringToId("AuthorLabel").Id;
		symbol_OutputFilenameBox = SymbolTable.StringToId("OutputFilenameBox").Id;
		symbol_OutputFilenameLabel = SymbolTable.StringToId("OutputFilenameLabel").Id;
		symbol_FontBox = SymbolTable.StringToId("FontBox").Id;
		symbol_ComboBox = SymbolTable.StringToId("ComboBox").Id;
		symbol_ComboBoxStyle = SymbolTable.StringToId("ComboBoxStyle").Id;
		symbol_fonts = SymbolTable.StringToId("fonts").Id;
		symbol_FontLabel = SymbolTable.StringToId("FontLabel").Id;
		symbol_JustifiedBox = SymbolTable.StringToId("JustifiedBox").Id;
		symbol_options = SymbolTable.StringToId("options").Id;
		symbol_option = SymbolTable.StringToId("option").Id;
		symbol_JustifiedLabel = SymbolTable.StringToId("JustifiedLabel").Id;
		symbol_openfileclick = SymbolTable.StringToId("openfileclick").Id;
		symbol_progress = SymbolTable.StringToId("progress").Id;
		symbol_saving = SymbolTable.StringToId("saving").Id;
		symbol_click = SymbolTable.StringToId("click").Id;
		symbol_Application = SymbolTable.StringToId("Application").Id;
		symbol_OpenFileDialog = SymbolTable.StringToId("OpenFileDialog").Id;
		symbol_open = SymbolTable.StringToId("open").Id;
		symbol_str = SymbolTable.StringToId("str").Id;
		symbol_MessageBox = SymbolTable.StringToId("MessageBox").Id;
		symbol_DialogResult = SymbolTable.StringToId("DialogResult").Id;
		// Shared boxed integers, used as row indexes, slice bounds and offsets in the handlers.
		Int0 = 0;
		Int1 = 1;
		Int2 = 2;
		Int3 = 3;
		Int4 = 4;
		Int5 = 5;
		Int10 = 10;
		// Labels start at x 10; boxes start at XBoxesInitial, past the labels' default width
		// of 100. Row n lies at YOffset + n * RowHeight, and Convert below the last row.
		XBoxesInitial = 120;
		// Boxes are 250 wide, so with XBoxes at 120 each box spans x 120 to 370.
		BoxWidthInitial = 250;
		// With these two values row 0 sits at y 25 and row 5 at 25 + 5 * 30 = 175.
		YOffset = 25;
		RowHeight = 30;
		ExecuteButtonX = 120;
		// Convert sits at x 120, in line with the boxes, and at y 210, which is 35 below the last
		// row at 175.
		ExecuteButtonY = 210;
		// A 440-wide form leaves room for the browse button, which runs from 380 to 405, as worked
		// out below.
		FormWidth = 440;
		FormHeight = 290;
		// The wrappers exist before any module code runs, so TryGetExtraValue and TrySetExtraValue
		// can always reach CurrentValue on them.
		__doc__ = new BuiltinWrapper();
		open = new BuiltinWrapper();
		str = new BuiltinWrapper();
	}

	/// <summary>
	/// Does no work; all state is static and is set up by the static constructor and Initialize.
	/// </summary>
	public main() {
	}

	/// <summary>
	/// Runs the module body top to bottom, and the order matters. clr must come before
	/// AddReferenceByPartialName, the references before the star imports, and GetY before the first
	/// row is placed. The handler functions must exist before they are attached to Click.
	/// Application.Run comes last because it blocks until the window closes.
	/// </summary>
	public virtual void Initialize() {
		__doc__.CurrentValue = null;
		// clr is imported first because AddReferenceByPartialName is read as an attribute of it
		// just below.
		clr = Ops.Import(myModule__py, "clr");

		// Loads System.Windows.Forms, then System.Drawing on the next call, by partial name. The
		// star imports that follow rely on these assemblies already being referenced.
		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(clr, myModule__py, "clr"), new SymbolId(symbol_AddReferenceByPartialName)), "System.Windows.Forms");

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(clr, myModule__py, "clr"), new SymbolId(symbol_AddReferenceByPartialName)), "System.Drawing");

		// The star imports bind Form, Button, TextBox, Label, ComboBox, Point, Size, Font and the
		// other names. The later CheckInitializedOrBuiltin reads depend on these bindings.
		Ops.ImportStar(myModule__py, "System.Windows.Forms");

		Ops.ImportStar(myModule__py, "System.Drawing");

		// The layout globals are copied from the constants once. Every position below is computed
		// here at start-up, so changing XBoxes or BoxWidth afterwards does not move existing
		// controls.
		XBoxes = XBoxesInitial;
		XLabels = Int10;
		BoxWidth = BoxWidthInitial;

		FunctionCode code;
		// Wraps GetYBody as a one-argument module function with parameter ElementNumber and an
		// empty defaults array, so callers must always pass the row index.
		Function1 getYFunction = new Function1(myModule__py, "GetY", new CallTarget1(GetYBody), new string[] { "ElementNumber" }, new object[0]);
		code = (FunctionCode)getYFunction.FunctionCode;
		code.SetLineNumber(14);
		code.SetFilename("main.py");
		GetY = getYFunction;

		// Creates the single window. Every control below is attached through MainForm.Controls.Add
		// and shows only once it is added.
		MainForm = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Form, myModule__py, "Form"));

		// A 10-point Verdana. The loop below reuses the module name "font", overwriting this Font
		// object with the last family string.
		font = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Font, myModule__py, "Font"), "Verdana", Int10);

		// ProgressBody and SavingBody overwrite this caption during a conversion, and ClickBody
		// restores the same text at the end.
		Ops.SetAttrStackHelper("Gutenburg Converter", Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Text), myModule__py);

		// Sets the window size to Size(440, 290), built from FormWidth and FormHeight.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Size, myModule__py, "Size"), FormWidth, FormHeight), Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Size), myModule__py);

		ExecuteButton = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Button, myModule__py, "Button"));

		// Places Convert at Point(120, 210).
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), ExecuteButtonX, ExecuteButtonY), Ops.CheckInitializedOrBuiltin(ExecuteButton, myModule__py, "ExecuteButton"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Convert", Ops.CheckInitializedOrBuiltin(ExecuteButton, myModule__py, "ExecuteButton"), new SymbolId(symbol_Text), myModule__py);

		// Each control follows the same steps: create it, set its location and text or width, then
		// add it to MainForm.Controls.
		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(ExecuteButton, myModule__py, "ExecuteButton"));

		FilenameBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(TextBox, myModule__py, "TextBox"));

		// Row 0 holds the input filename box at Point(120, GetY(0)) = (120, 25).
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int0)), Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Location), myModule__py);

		// Gives the filename box its 250-pixel width, the same BoxWidth used by the other boxes.
		Ops.SetAttrStackHelper(Ops.CheckInitializedOrBuiltin(BoxWidth, myModule__py, "BoxWidth"), Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Width), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"));

		FilenameLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		// Each label sits at GetY(row) + 3, so this one is at (10, 28), nudged down to line up
		// with the text inside its box.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int0), Int3)), Ops.CheckInitializedOrBuiltin(FilenameLabel, myModule__py, "FilenameLabel"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Filename", Ops.CheckInitializedOrBuiltin(FilenameLabel, myModule__py, "FilenameLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(FilenameLabel, myModule__py, "FilenameLabel"));

		FileOpenButton = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Button, myModule__py, "Button"));

		// The browse button sits right of the filename box, 10 pixels past its end.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.Add(Ops.Add(Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CheckInitializedOrBuiltin(BoxWidth, myModule__py, "BoxWidth")), Int10), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int0)), Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"), new SymbolId(symbol_Location), myModule__py);

		// The browse button caption; clicking it runs openfileclick once the handlers are wired at
		// the end.
		Ops.SetAttrStackHelper("...", Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"), new SymbolId(symbol_Text), myModule__py);

		// The button width reuses YOffset, giving 25 pixels, so changing YOffset would also resize
		// this button.
		Ops.SetAttrStackHelper(YOffset, Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"), new SymbolId(symbol_Width), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"));

		TitleBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(TextBox, myModule__py, "TextBox"));

		// Row 1 holds the title box at y 25 + 30 = 55; OpenFileClickBody fills it and ClickBody
		// reads it.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int1)), Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper(Ops.CheckInitializedOrBuiltin(BoxWidth, myModule__py, "BoxWidth"), Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"), new SymbolId(symbol_Width), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"));

		TitleLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int1), Int3)), Ops.CheckInitializedOrBuiltin(TitleLabel, myModule__py, "TitleLabel"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Title", Ops.CheckInitializedOrBuiltin(TitleLabel, myModule__py, "TitleLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(TitleLabel, myModule__py, "TitleLabel"));

		AuthorBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(TextBox, myModule__py, "TextBox"));

		// Row 2 holds the author box at y 85, filled and read the same way as the title.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int2)), Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper(Ops.CheckInitializedOrBuiltin(BoxWidth, myModule__py, "BoxWidth"), Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"), new SymbolId(symbol_Width), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"));

		AuthorLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int2), Int3)), Ops.CheckInitializedOrBuiltin(AuthorLabel, myModule__py, "AuthorLabel"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Author", Ops.CheckInitializedOrBuiltin(AuthorLabel, myModule__py, "AuthorLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(AuthorLabel, myModule__py, "AuthorLabel"));

		OutputFilenameBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(TextBox, myModule__py, "TextBox"));

		// Row 3 holds the output filename box at y 115. OpenFileClickBody fills it only for .txt
		// inputs, and ClickBody opens it for writing.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int3)), Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper(Ops.CheckInitializedOrBuiltin(BoxWidth, myModule__py, "BoxWidth"), Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"), new SymbolId(symbol_Width), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"));

		OutputFilenameLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int3), Int3)), Ops.CheckInitializedOrBuiltin(OutputFilenameLabel, myModule__py, "OutputFilenameLabel"), new SymbolId(symbol_Location), myModule__py);

		// The label for the output filename row.
		Ops.SetAttrStackHelper("Saved as...", Ops.CheckInitializedOrBuiltin(OutputFilenameLabel, myModule__py, "OutputFilenameLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(OutputFilenameLabel, myModule__py, "OutputFilenameLabel"));

		FontBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(ComboBox, myModule__py, "ComboBox"));

		// Row 4 holds the font drop-down at y 145.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int4)), Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"), new SymbolId(symbol_Location), myModule__py);

		// DropDownList style stops the user from typing into the box, so they can only pick one of
		// the entries added below.
		Ops.SetAttrStackHelper(Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(ComboBoxStyle, myModule__py, "ComboBoxStyle"), new SymbolId(symbol_DropDownList)), Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"), new SymbolId(symbol_DropDownStyle), myModule__py);

		// ClickBody lowercases the chosen entry into the RTF font table, so Roman becomes \froman
		// and Swiss becomes \fswiss.
		fonts = Ops.MakeTuple(new object[] {
			"Roman",
			"Swiss"
		});

		IEnumerator items = Ops.GetEnumeratorForIteration(Ops.CheckInitializedOrBuiltin(fonts, myModule__py, "fonts"));
		while (items.MoveNext()) {
			font = items.Current;
			Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"), new SymbolId(symbol_Items)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(font, myModule__py, "font"));

		}
		// Preselects fonts[0], Roman, so Convert has a font even if the user never opens the list.
		Ops.SetAttrStackHelper(Ops.GetIndex(Ops.CheckInitializedOrBuiltin(fonts, myModule__py, "fonts"), Int0), Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"), new SymbolId(symbol_SelectedItem), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"));

		FontLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int4), Int3)), Ops.CheckInitializedOrBuiltin(FontLabel, myModule__py, "FontLabel"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Font", Ops.CheckInitializedOrBuiltin(FontLabel, myModule__py, "FontLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(FontLabel, myModule__py, "FontLabel"));

		JustifiedBox = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(ComboBox, myModule__py, "ComboBox"));

		// Row 5 holds the style drop-down at y 175.
		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XBoxes, myModule__py, "XBoxes"), Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int5)), Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"), new SymbolId(symbol_Location), myModule__py);

		// Same non-editable drop-down style as the font box.
		Ops.SetAttrStackHelper(Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(ComboBoxStyle, myModule__py, "ComboBoxStyle"), new SymbolId(symbol_DropDownList)), Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"), new SymbolId(symbol_DropDownStyle), myModule__py);

		// ClickBody compares the selected text with "Justified" exactly, so renaming this entry
		// would send every choice to the left-aligned branch.
		options = Ops.MakeTuple(new object[] {
			"Justified",
			"Not Justified"
		});

		items = Ops.GetEnumeratorForIteration(Ops.CheckInitializedOrBuiltin(options, myModule__py, "options"));
		while (items.MoveNext()) {
			option = items.Current;
			Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"), new SymbolId(symbol_Items)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(option, myModule__py, "option"));

		}
		// Preselects options[0], Justified, as the default style.
		Ops.SetAttrStackHelper(Ops.GetIndex(Ops.CheckInitializedOrBuiltin(options, myModule__py, "options"), Int0), Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"), new SymbolId(symbol_SelectedItem), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"));

		JustifiedLabel = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Label, myModule__py, "Label"));

		Ops.SetAttrStackHelper(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Point, myModule__py, "Point"), Ops.CheckInitializedOrBuiltin(XLabels, myModule__py, "XLabels"), Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(GetY, myModule__py, "GetY"), Int5), Int3)), Ops.CheckInitializedOrBuiltin(JustifiedLabel, myModule__py, "JustifiedLabel"), new SymbolId(symbol_Location), myModule__py);

		Ops.SetAttrStackHelper("Style", Ops.CheckInitializedOrBuiltin(JustifiedLabel, myModule__py, "JustifiedLabel"), new SymbolId(symbol_Text), myModule__py);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Controls)), new SymbolId(symbol_Add)), Ops.CheckInitializedOrBuiltin(JustifiedLabel, myModule__py, "JustifiedLabel"));

		// Both Click handlers take two parameters because the event passes a sender and event
		// arguments. OpenFileClickBody ignores both and reuses f to hold the open file.
		Function2 openFileClickFunction = new Function2(myModule__py, "openfileclick", new CallTarget2(OpenFileClickBody), new string[] { "f", "a" }, new object[0]);
		code = (FunctionCode)openFileClickFunction.FunctionCode;
		code.SetLineNumber(138);
		code.SetFilename("main.py");
		openfileclick = openFileClickFunction;

		// Takes one argument, the line count that ClickBody passes in.
		Function1 progressFunction = new Function1(myModule__py, "progress", new CallTarget1(ProgressBody), new string[] { "line" }, new object[0]);
		code = (FunctionCode)progressFunction.FunctionCode;
		code.SetLineNumber(173);
		code.SetFilename("main.py");
		progress = progressFunction;

		// Takes no arguments and only changes the window caption.
		Function0 savingFunction = new Function0(myModule__py, "saving", new CallTarget0(SavingBody), new string[0], new object[0]);
		code = (FunctionCode)savingFunction.FunctionCode;
		code.SetLineNumber(176);
		code.SetFilename("main.py");
		saving = savingFunction;

		// Wraps ClickBody, the Convert handler, with the same two-parameter shape as
		// openfileclick.
		Function2 clickFunction = new Function2(myModule__py, "click", new CallTarget2(ClickBody), new string[] { "f", "a" }, new object[0]);
		code = (FunctionCode)clickFunction.FunctionCode;
		code.SetLineNumber(179);
		code.SetFilename("main.py");
		click = clickFunction;

		// Reads the Click event, adds openfileclick with InPlaceAdd and assigns the result back.
		// This is the += subscription, so the handler runs on every browse click.
		Ops.SetAttrStackHelper(Ops.InPlaceAdd(Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"), new SymbolId(symbol_Click)), Ops.CheckInitializedOrBuiltin(openfileclick, myModule__py, "openfileclick")), Ops.CheckInitializedOrBuiltin(FileOpenButton, myModule__py, "FileOpenButton"), new SymbolId(symbol_Click), myModule__py);

		// Subscribes click to the Convert button in the same way.
		Ops.SetAttrStackHelper(Ops.InPlaceAdd(Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(ExecuteButton, myModule__py, "ExecuteButton"), new SymbolId(symbol_Click)), Ops.CheckInitializedOrBuiltin(click, myModule__py, "click")), Ops.CheckInitializedOrBuiltin(ExecuteButton, myModule__py, "ExecuteButton"), new SymbolId(symbol_Click), myModule__py);

		// Starts the message loop with MainForm as the main window. This call returns only after
		// the window closes, and only then does Initialize return.
		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(Application, myModule__py, "Application"), new SymbolId(symbol_Run)), Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"));
	}

	/// <summary>
	/// Maps a row index to its y coordinate as YOffset + n * RowHeight. For example, GetY(0) = 25,
	/// GetY(3) = 25 + 90 = 115 and GetY(5) = 175.
	/// </summary>
	public static object GetYBody(object ElementNumber) {
		return Ops.Add(YOffset, Ops.Multiply(ElementNumber, RowHeight));
	}

	/// <summary>
	/// Shows an open-file dialog and, on OK, copies the chosen path into the filename box. It then
	/// derives the output name and pre-fills title and author from a heading such as "... of Title,
	/// by Author". It always returns null.
	/// </summary>
	public static object OpenFileClickBody(object f, object a) {
		object dialog;
		dialog = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(OpenFileDialog, myModule__py, "OpenFileDialog"));

		// Proceeds only when ShowDialog returns DialogResult.OK.
		if (Ops.EqualRetBool(Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, dialog, new SymbolId(symbol_ShowDialog))), Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(DialogResult, myModule__py, "DialogResult"), new SymbolId(symbol_OK)))) {
			Ops.SetAttrStackHelper(Ops.GetAttr((ICallerContext)myModule__py, dialog, new SymbolId(symbol_FileName)), Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Text), myModule__py);

			// Compares the last four characters with ".txt", case-sensitively. For "book.txt" the
			// output box becomes "book.rtf". "BOOK.TXT" or a name without that ending leaves the
			// output box holding its previous text.
			if (Ops.EqualRetBool(Ops.GetIndex(Ops.GetAttr((ICallerContext)myModule__py, dialog, new SymbolId(symbol_FileName)), Ops.MakeSlice(Ops.Negate(Int4), null, null)), ".txt")) {
				Ops.SetAttrStackHelper(Ops.Add(Ops.GetIndex(Ops.GetAttr((ICallerContext)myModule__py, dialog, new SymbolId(symbol_FileName)), Ops.MakeSlice(null, Ops.Negate(Int4), null)), ".rtf"), Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"), new SymbolId(symbol_Text), myModule__py);

			}
		} else {
			// A cancelled dialog changes nothing.
			return null;
		}
		// The file is read from the filename box, which now holds the chosen name.
		f = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(open.CurrentValue, myModule__py, "open"), Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Text)));

		object firstLine;
		// Calls the method named by ReadlineSymbolId twice on the same file, giving firstLine and
		// secondLine.
		firstLine = Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(ReadlineSymbolId)));

		object secondLine;
		secondLine = Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(ReadlineSymbolId)));

		// The file is closed before parsing, so the rest of this handler works only on the two
		// strings.
		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(symbol_close)));

		// Drops the last character of each line, normally its newline, and joins the two with a
		// space. A heading split over two lines then reads as one: "Ebook of My Title,\n" plus "by
		// Some Writer\n" gives "Ebook of My Title, by Some Writer".
		firstLine = Ops.Add(Ops.Add(Ops.GetIndex(firstLine, Ops.MakeSlice(null, Ops.Negate(Int1), null)), " "), Ops.GetIndex(secondLine, Ops.MakeSlice(null, Ops.Negate(Int1), null)));

		object rest;
		// Keeps the text after the first " of ". In "Ebook of My Title, by Some Writer ", find
		// returns 5, so the slice starts at 9: "My Title, by Some Writer ". When " of " is absent,
		// find gives -1 and the slice starts at 3.
		rest = Ops.GetIndex(firstLine, Ops.MakeSlice(Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, firstLine, new SymbolId(symbol_find)), " of "), Int4), null, null));

		object byIndex;
		// Finds the first " by". In the example rest it is at index 9.
		byIndex = Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, rest, new SymbolId(symbol_find)), " by");

		object title;
		// Everything before " by" is the title, here "My Title,". If " by" is absent, byIndex is
		// -1 and the title is rest without its last character.
		title = Ops.GetIndex(rest, Ops.MakeSlice(null, byIndex, null));

		object author;
		// Skips the four characters of " by " to reach the author. In the example it starts at
		// index 13, giving "Some Writer" plus any trailing space.
		author = Ops.GetIndex(rest, Ops.MakeSlice(Ops.Add(byIndex, Int4), null, null));

		// A trailing comma before " by" is dropped, so "My Title," becomes "My Title".
		if (Ops.EqualRetBool(Ops.GetIndex(title, Ops.MakeSlice(Ops.Negate(Int1), null, null)), ",")) {
			title = Ops.GetIndex(title, Ops.MakeSlice(null, Ops.Negate(Int1), null));

		}
		// The parsed values only pre-fill the boxes. The user can edit them, and ClickBody reads
		// whatever the boxes hold when Convert is pressed.
		Ops.SetAttrStackHelper(title, Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"), new SymbolId(symbol_Text), myModule__py);

		Ops.SetAttrStackHelper(author, Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"), new SymbolId(symbol_Text), myModule__py);

		return null;
	}

	/// <summary>
	/// Shows progress in the window caption. For example, 12 becomes "Processing line number 12",
	/// passed through str first so that string concatenation works.
	/// </summary>
	public static object ProgressBody(object line) {
		Ops.SetAttrStackHelper(Ops.Add("Processing line number ", Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(str.CurrentValue, myModule__py, "str"), line)), Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Text), myModule__py);

		return null;
	}

	/// <summary>
	/// Marks the start of the write phase in the caption; ClickBody calls it once, after the input
	/// is fully read.
	/// </summary>
	public static object SavingBody() {
		Ops.SetAttrStackHelper("Saving file", Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Text), myModule__py);

		return null;
	}

	/// <summary>
	/// Reads every input from the form first, then builds the whole RTF document in memory: header,
	/// info group, alignment, then one chunk per input line. It writes the result to the output
	/// file in one call and clears the form. Either open failing shows a message box and returns
	/// early.
	/// </summary>
	public static object ClickBody(object f, object a) {
		object fontName;
		// Converts the font selection to a string and lowercases it, so Roman becomes "roman".
		fontName = Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(str.CurrentValue, myModule__py, "str"), Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(FontBox, myModule__py, "FontBox"), new SymbolId(symbol_SelectedItem))), new SymbolId(symbol_lower)));

		object inputFilename;
		inputFilename = Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Text));

		object author;
		author = Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"), new SymbolId(symbol_Text));

		object title;
		title = Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"), new SymbolId(symbol_Text));

		object outputFilename;
		outputFilename = Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"), new SymbolId(symbol_Text));

		object rtf;
		// Builds the header with a one-entry font table. With "roman" the table reads
		// {\fonttbl{\f0\froman;}}, and \deff0 makes that entry the default font.
		rtf = Ops.Add(Ops.Add("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057{\\fonttbl{\\f0\\f", fontName), ";}}\n");

		// Title and author have each backslash and brace escaped, so they stay text in the RTF.
		rtf = Ops.InPlaceAdd(rtf, Ops.Add(Ops.Add(Ops.Add(Ops.Add("{\\info{\\title ", Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, title, new SymbolId(symbol_replace)), "\\", "\\\\"), new SymbolId(symbol_replace)), "{", "\\{"), new SymbolId(symbol_replace)), "}", "\\}")), "}{\\author "), Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, author, new SymbolId(symbol_replace)), "\\", "\\\\"), new SymbolId(symbol_replace)), "{", "\\{"), new SymbolId(symbol_replace)), "}", "\\}")), "}}\n"));

		// "Justified" adds \qj, for justified paragraphs; any other selection adds \ql, for left
		// alignment.
		if (Ops.EqualRetBool(Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(str.CurrentValue, myModule__py, "str"), Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(JustifiedBox, myModule__py, "JustifiedBox"), new SymbolId(symbol_SelectedItem))), "Justified")) {
			rtf = Ops.InPlaceAdd(rtf, "\\qj\n");

		} else {
			rtf = Ops.InPlaceAdd(rtf, "\\ql\n");

		}
		object lineNumber;
		object line;
		try {
			// Opens the input path taken from the box. If this fails, the message box appears and
			// the handler returns before anything is written, so no output file is touched.
			f = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(open.CurrentValue, myModule__py, "open"), inputFilename);
		} catch (Exception ex) {
			// The exception is extracted and then cleared after the message, so it is consumed
			// here and the Click event sees a normal return.
			Ops.ExtractException(ex, myModule__py);
			Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MessageBox, myModule__py, "MessageBox"), new SymbolId(symbol_Show)), "Invalid or missing file");

			Ops.ClearException(myModule__py);
			return null;
		}
		// The finally block closes the input file even if processing a line raises.
		try {
			// lineNumber is incremented before use, so the first line counts as 1.
			lineNumber = Int0;
			IEnumerator lines = Ops.GetEnumeratorForIteration(f);
			while (lines.MoveNext()) {
				line = lines.Current;
				lineNumber = Ops.InPlaceAdd(lineNumber, Int1);

				// Only a line equal to "\n" counts as blank. It adds two \par, ending the
				// paragraph and adding an empty one, and it is the only place progress is called.
				// For example, "a\n", "\n", "b\n" produce "a \par\n\par\n b ".
				if (Ops.EqualRetBool(line, "\n")) {
					rtf = Ops.InPlaceAdd(rtf, "\\par\n\\par\n");

					Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(progress, myModule__py, "progress"), lineNumber);

				}
				// Every line, blank ones included, has its last character, the newline, replaced
				// by a space so wrapped lines flow together. A final line without a newline loses
				// its last real character. Backslashes and braces are escaped, as in the title.
				rtf = Ops.InPlaceAdd(rtf, Ops.Add(Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.GetIndex(line, Ops.MakeSlice(null, Ops.Negate(Int1), null)), new SymbolId(symbol_replace)), "\\", "\\\\"), new SymbolId(symbol_replace)), "{", "\\{"), new SymbolId(symbol_replace)), "}", "\\}"), " "));

			}
		}
		finally {
			Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(symbol_close)));
		}
		// Closes the group opened by {\rtf1 in the header.
		rtf = Ops.InPlaceAdd(rtf, "\n}");

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(saving, myModule__py, "saving"));

		try {
			// Opening with "w" creates the file or truncates an existing one with the same name.
			f = Ops.CallWithContext((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(open.CurrentValue, myModule__py, "open"), outputFilename, "w");
		} catch (Exception ex) {
			Ops.ExtractException(ex, myModule__py);
			// As with the input, the failure is reported, cleared and the handler returns. The
			// built text is discarded and the form fields are left filled.
			Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, Ops.CheckInitializedOrBuiltin(MessageBox, myModule__py, "MessageBox"), new SymbolId(symbol_Show)), "Unable to create file to save");

			Ops.ClearException(myModule__py);
			return null;
		}
		// Writes the whole document in one call through the method named by WriteSymbolId, then
		// closes the file.
		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(WriteSymbolId)), rtf);

		Ops.CallWithContext((ICallerContext)myModule__py, Ops.GetAttr((ICallerContext)myModule__py, f, new SymbolId(symbol_close)));

		// Clears the four text boxes after a successful save. The font and style selections are
		// kept for the next conversion.
		Ops.SetAttrStackHelper("", Ops.CheckInitializedOrBuiltin(FilenameBox, myModule__py, "FilenameBox"), new SymbolId(symbol_Text), myModule__py);

		Ops.SetAttrStackHelper("", Ops.CheckInitializedOrBuiltin(AuthorBox, myModule__py, "AuthorBox"), new SymbolId(symbol_Text), myModule__py);

		Ops.SetAttrStackHelper("", Ops.CheckInitializedOrBuiltin(TitleBox, myModule__py, "TitleBox"), new SymbolId(symbol_Text), myModule__py);

		Ops.SetAttrStackHelper("", Ops.CheckInitializedOrBuiltin(OutputFilenameBox, myModule__py, "OutputFilenameBox"), new SymbolId(symbol_Text), myModule__py);

		// Puts back the caption that SavingBody and ProgressBody replaced.
		Ops.SetAttrStackHelper("Gutenburg Converter", Ops.CheckInitializedOrBuiltin(MainForm, myModule__py, "MainForm"), new SymbolId(symbol_Text), myModule__py);

		return null;
	}

	/// <summary>
	/// Maps a symbol id to a module global by checking each id in turn. An unknown id sets ret to
	/// null and returns false. __doc__, open and str are read from their wrappers' currentValue
	/// rather than from a plain field.
	/// </summary>
	public virtual bool TryGetExtraValue(SymbolId name, out object ret) {
		if (DocSymbolId == name.Id) {
			ret = __doc__.currentValue;
			return true;
		}
		if (NameSymbolId == name.Id) {
			ret = __name__;
			return true;
		}
		if (symbol_clr == name.Id) {
			ret = clr;
			return true;
		}
		if (symbol_XBoxes == name.Id) {
			ret = XBoxes;
			return true;
		}
		if (symbol_XLabels == name.Id) {
			ret = XLabels;
			return true;
		}
		if (symbol_BoxWidth == name.Id) {
			ret = BoxWidth;
			return true;
		}
		if (symbol_GetY == name.Id) {
			ret = GetY;
			return true;
		}
		if (symbol_MainForm == name.Id) {
			ret = MainForm;
			return true;
		}
		if (symbol_Form == name.Id) {
			ret = Form;
			return true;
		}
		if (symbol_font == name.Id) {
			ret = font;
			return true;
		}
		if (symbol_Font == name.Id) {
			ret = Font;
			return true;
		}
		if (symbol_Size == name.Id) {
			ret = Size;
			return true;
		}
		if (symbol_ExecuteButton == name.Id) {
			ret = ExecuteButton;
			return true;
		}
		if (symbol_Button == name.Id) {
			ret = Button;
			return true;
		}
		if (symbol_Point == name.Id) {
			ret = Point;
			return true;
		}
		if (symbol_FilenameBox == name.Id) {
			ret = FilenameBox;
			return true;
		}
		if (symbol_TextBox == name.Id) {
			ret = TextBox;
			return true;
		}
		if (symbol_FilenameLabel == name.Id) {
			ret = FilenameLabel;
			return true;
		}
		if (symbol_Label == name.Id) {
			ret = Label;
			return true;
		}
		if (symbol_FileOpenButton == name.Id) {
			ret = FileOpenButton;
			return true;
		}
		if (symbol_TitleBox == name.Id) {
			ret = TitleBox;
			return true;
		}
		if (symbol_TitleLabel == name.Id) {
			ret = TitleLabel;
			return true;
		}
		if (symbol_AuthorBox == name.Id) {
			ret = AuthorBox;
			return true;
		}
		if (symbol_AuthorLabel == name.Id) {
			ret = AuthorLabel;
			return true;
		}
		if (symbol_OutputFilenameBox == name.Id) {
			ret = OutputFilenameBox;
			return true;
		}
		if (symbol_OutputFilenameLabel == name.Id) {
			ret = OutputFilenameLabel;
			return true;
		}
		if (symbol_FontBox == name.Id) {
			ret = FontBox;
			return true;
		}
		if (symbol_ComboBox == name.Id) {
			ret = ComboBox;
			return true;
		}
		if (symbol_ComboBoxStyle == name.Id) {
			ret = ComboBoxStyle;
			return true;
		}
		if (symbol_fonts == name.Id) {
			ret = fonts;
			return true;
		}
		if (symbol_FontLabel == name.Id) {
			ret = FontLabel;
			return true;
		}
		if (symbol_JustifiedBox == name.Id) {
			ret = JustifiedBox;
			return true;
		}
		if (symbol_options == name.Id) {
			ret = options;
			return true;
		}
		if (symbol_option == name.Id) {
			ret = option;
			return true;
		}
		if (symbol_JustifiedLabel == name.Id) {
			ret = JustifiedLabel;
			return true;
		}
		if (symbol_openfileclick == name.Id) {
			ret = openfileclick;
			return true;
		}
		if (symbol_progress == name.Id) {
			ret = progress;
			return true;
		}
		if (symbol_saving == name.Id) {
			ret = saving;
			return true;
		}
		if (symbol_click == name.Id) {
			ret = click;
			return true;
		}
		if (symbol_Application == name.Id) {
			ret = Application;
			return true;
		}
		if (symbol_OpenFileDialog == name.Id) {
			ret = OpenFileDialog;
			return true;
		}
		if (symbol_open == name.Id) {
			ret = open.currentValue;
			return true;
		}
		if (symbol_str == name.Id) {
			ret = str.currentValue;
			return true;
		}
		if (symbol_MessageBox == name.Id) {
			ret = MessageBox;
			return true;
		}
		if (symbol_DialogResult == name.Id) {
			ret = DialogResult;
			return true;
		}
		ret = null;
		return false;
	}

	/// <summary>
	/// Mirrors TryGetExtraValue: the first matching id stores the value and returns true. __doc__,
	/// open and str go into their wrappers, and any other id returns false without storing
	/// anything.
	/// </summary>
	public override bool TrySetExtraValue(SymbolId name, object value) {
		if (DocSymbolId == name.Id) {
			__doc__.CurrentValue = value;
			return true;
		}
		if (NameSymbolId == name.Id) {
			__name__ = value;
			return true;
		}
		if (symbol_clr == name.Id) {
			clr = value;
			return true;
		}
		if (symbol_XBoxes == name.Id) {
			XBoxes = value;
			return true;
		}
		if (symbol_XLabels == name.Id) {
			XLabels = value;
			return true;
		}
		if (symbol_BoxWidth == name.Id) {
			BoxWidth = value;
			return true;
		}
		if (symbol_GetY == name.Id) {
			GetY = value;
			return true;
		}
		if (symbol_MainForm == name.Id) {
			MainForm = value;
			return true;
		}
		if (symbol_Form == name.Id) {
			Form = value;
			return true;
		}
		if (symbol_font == name.Id) {
			font = value;
			return true;
		}
		if (symbol_Font == name.Id) {
			Font = value;
			return true;
		}
		if (symbol_Size == name.Id) {
			Size = value;
			return true;
		}
		if (symbol_ExecuteButton == name.Id) {
			ExecuteButton = value;
			return true;
		}
		if (symbol_Button == name.Id) {
			Button = value;
			return true;
		}
		if (symbol_Point == name.Id) {
			Point = value;
			return true;
		}
		if (symbol_FilenameBox == name.Id) {
			FilenameBox = value;
			return true;
		}
		if (symbol_TextBox == name.Id) {
			TextBox = value;
			return true;
		}
		if (symbol_FilenameLabel == name.Id) {
			FilenameLabel = value;
			return true;
		}
		if (symbol_Label == name.Id) {
			Label = value;
			return true;
		}
		if (symbol_FileOpenButton == name.Id) {
			FileOpenButton = value;
			return true;
		}
		if (symbol_TitleBox == name.Id) {
			TitleBox = value;
			return true;
		}
		if (symbol_TitleLabel == name.Id) {
			TitleLabel = value;
			return true;
		}
		if (symbol_AuthorBox == name.Id) {
			AuthorBox = value;
			return true;
		}
		if (symbol_AuthorLabel == name.Id) {
			AuthorLabel = value;
			return true;
		}
		if (symbol_OutputFilenameBox == name.Id) {
			OutputFilenameBox = value;
			return true;
		}
		if (symbol_OutputFilenameLabel == name.Id) {
			OutputFilenameLabel = value;
			return true;
		}
		if (symbol_FontBox == name.Id) {
			FontBox = value;
			return true;
		}
		if (symbol_ComboBox == name.Id) {
			ComboBox = value;
			return true;
		}
		if (symbol_ComboBoxStyle == name.Id) {
			ComboBoxStyle = value;
			return true;
		}
		if (symbol_fonts == name.Id) {
			fonts = value;
			return true;
		}
		if (symbol_FontLabel == name.Id) {
			FontLabel = value;
			return true;
		}
		if (symbol_JustifiedBox == name.Id) {
			JustifiedBox = value;
			return true;
		}
		if (symbol_options == name.Id) {
			options = value;
			return true;
		}
		if (symbol_option == name.Id) {
			option = value;
			return true;
		}
		if (symbol_JustifiedLabel == name.Id) {
			JustifiedLabel = value;
			return true;
		}
		if (symbol_openfileclick == name.Id) {
			openfileclick = value;
			return true;
		}
		if (symbol_progress == name.Id) {
			progress = value;
			return true;
		}
		if (symbol_saving == name.Id) {
			saving = value;
			return true;
		}
		if (symbol_click == name.Id) {
			click = value;
			return true;
		}
		if (symbol_Application == name.Id) {
			Application = value;
			return true;
		}
		if (symbol_OpenFileDialog == name.Id) {
			OpenFileDialog = value;
			return true;
		}
		if (symbol_open == name.Id) {
			open.CurrentValue = value;
			return true;
		}
		if (symbol_str == name.Id) {
			str.CurrentValue = value;
			return true;
		}
		if (symbol_MessageBox == name.Id) {
			MessageBox = value;
			return true;
		}
		if (symbol_DialogResult == name.Id) {
			DialogResult = value;
			return true;
		}
		return false;
	}

	public virtual SymbolId[] GetExtraKeys() {
		return ExtraKeysCache;
	}

	/// <summary>
	/// Windows Forms windows and the open-file dialog need a single-threaded apartment, which this
	/// attribute sets for the main thread.
	/// </summary>
	[STAThread]
	public static int Main() {
		// Registers this instance under the module name "main" with an empty argument list.
		// ExecuteCompiled then runs Initialize, and its int result becomes Main's return value,
		// which is the process exit code.
		main Module = new main();
		Ops.InitializeModule(Module, "main", new string[] { });
		return Ops.ExecuteCompiled(new InitializeModule(Module.Initialize));
	}
}
