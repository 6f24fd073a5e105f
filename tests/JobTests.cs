/*
 * Each test replays typed commands on the host's scene through Run, then checks two moments: Shown
 * collects what each show printed mid-run under a label, while Text, Get and ActiveDialogs read
 * the scene as the run left it. That split is how fades, scrolls and undone edits are tested.
 * LinearHighlight reduces a highlight layer to its most opaque line and that mark's two alpha
 * digits.
 */
using System.IO;
using System.Linq;
using BigGustave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostSession;

// One test a job, run from typed commands through the host's scene, then the rules they rest on.
public class JobTests
{
    private const string CodeLayer = "Code Linear Highlight InputField";
    private const string NumberLayer = "Number Linear Highlight InputField";

    private static string[] Repeat(string command, int count)
    {
        return Enumerable.Repeat(command, count).ToArray();
    }

    [Fact]
    public void LineNumbersFollowNewAndDeletedLines()
    {
        // Type, enter, type, enter leaves three lines; back 1 erases the trailing newline, so the
        // numbering drops to two.
        var output = Run("type int x;", "enter", "type int *p = &x;", "enter", "show", "back 1", "show");
        Assert.Equal(new[] { "1\n2\n3", "1\n2" }, Shown(output, "Newline InputField"));
    }

    [Fact]
    public void LineNumbersFromOneHundredShowXX()
    {
        // A hundred enters make 101 lines, and both 100 and 101 print as XX; erasing one newline
        // leaves a single XX.
        var output = Run(Repeat("enter", 100).Append("show").Append("back 1").ToArray());
        Assert.EndsWith("\n98\n99\nXX\nXX", Shown(output, "Newline InputField")[0]);
        Assert.EndsWith("\n98\n99\nXX", Text("Newline InputField"));
    }

    [Fact]
    public void LineOverTheCharLimitIsReportedAndMarkedInBothLayers()
    {
        // int *pointer = &x; is 18 characters, over the limit; back 6 erases " = &x;" to leave 12,
        // so the red error becomes a green count and both layers lose their marks.
        var output = Run("type int x;", "enter", "type int *pointer = &x;", "show", "back 6");
        Assert.Contains("<u>line 2</u>", Shown(output, "Notification InputField")[0]);
        Assert.Contains("Char limit error! </color>(<color=#ff5454>18</color>/", Shown(output, "Notification InputField")[0]);
        Assert.Equal("1\n<mark=#600000ad>2", Shown(output, "Newline Highlighted InputField")[0]);
        Assert.Equal("int x;\n<mark=#d43417ad>int *pointer = &x;", Shown(output, "Code Highlighted InputField")[0]);
        Assert.Contains("Char limit (<color=#4cff42>12</color>/", Text("Notification InputField"));
        Assert.Equal("int x;\nint *pointer", Text("Code Highlighted InputField"));
        Assert.Equal("1\n2", Text("Newline Highlighted InputField"));
    }

    [Fact]
    public void ClickingTheNotificationJumpsTheHighlightToItsLineAndFadesSlowly()
    {
        var output = Run(TypedLines(3).Concat(new[] { "caret 8", "click Notification Area Button", "show", "frames 60" }).ToArray());
        Assert.Contains("<u>line 2</u>", Text("Notification InputField"));
        Assert.Equal((2, "a7"), LinearHighlight(Shown(output, CodeLayer)[0]));
        Assert.Equal((2, "a7"), LinearHighlight(Shown(output, NumberLayer)[0]));
        Assert.Equal((2, "00"), LinearHighlight(Text(CodeLayer)));
    }

    [Fact]
    public void NotificationAreaTakesClicksAfterTheFirstCheckAndResizesWithTheLineDigits()
    {
        // The first click comes before anything is typed and is refused; ten lines take the line
        // digits to two, moving the area to x -101.27, widening it to 99.99 and making it
        // clickable.
        var output = Run(new[] { "click Notification Area Button", "show" }.Concat(TypedLines(10)).Append("show").ToArray());
        Assert.Contains("'Notification Area Button' takes no pointer now.", output);
        Assert.Equal(new[] { "x -108.16, width 86.2, not clickable", "x -101.27, width 99.99, clickable" }, Shown(output, "Notification area"));
    }

    [Fact]
    public void PreviousAndNextMoveTheHighlightAndTheScrollbarFollows()
    {
        var output = Run(TypedLines(20).Concat(Repeat("click Next Button", 14)).Concat(new[] { "show", "click Previous Button", "show", "frames 30" }).ToArray());
        Assert.Equal((15, "ad"), LinearHighlight(Shown(output, CodeLayer)[0]));
        // The values fit about 29.35 per line: 0.8 and 0.6 are four and three fifths of the range,
        // and four and three lines give the offsets 117.38 and 88.03.
        Assert.Equal(new[] { "value 0.8, size 0.75", "value 0.6, size 0.75" }, Shown(output, "Scrollbar"));
        Assert.Equal(new[] { "code (0, 117.38), numbers (0, 117.38)", "code (0, 88.03), numbers (0, 88.03)" }, Shown(output, "Text positions"));
        var afterPrevious = Shown(output, CodeLayer)[1].Split('\n');
        Assert.StartsWith("<mark=#c0ad1ead>", afterPrevious[13]);
        Assert.StartsWith("<mark=#c0ad1e9d>", afterPrevious[14]);
        Assert.Equal("<mark=#c0ad1e00><color=#ffffff00>123456789012345678</color></mark>", Text(CodeLayer).Split('\n')[14]);
    }

    [Fact]
    public void PreviousAndNextStayWithinTheCodesLines()
    {
        var output = Run(TypedLines(2).Concat(Repeat("click Next Button", 3)).Append("show").Concat(Repeat("click Previous Button", 3)).ToArray());
        Assert.Equal(2, LinearHighlight(Shown(output, CodeLayer)[0]).Item1);
        Assert.Equal(1, LinearHighlight(Text(CodeLayer)).Item1);
    }

    [Fact]
    public void GoesToALineByEnterAndByButtonAndAnEmptyFieldDoesNothing()
    {
        var output = Run(TypedLines(3).Concat(new[] { "click Go To Line InputField", "enter", "click Go To Line Button", "show", "type 2", "enter", "show", "back", "type 3", "click Go To Line Button" }).ToArray());
        Assert.Equal(new[] { "", "" }, Shown(output, "Error Line InputField"));
        Assert.Equal(1, LinearHighlight(Shown(output, CodeLayer)[0]).Item1);
        Assert.Equal((2, "ad"), LinearHighlight(Shown(output, CodeLayer)[1]));
        Assert.Equal((3, "ad"), LinearHighlight(Text(CodeLayer)));
    }

    [Fact]
    public void GoingToOneOfTheLastLinesOfALongFileShowsItsEnd()
    {
        var output = Run(TypedLines(20).Concat(new[] { "click Go To Line InputField", "type 19", "enter", "frames 1", "show" }).ToArray());
        Assert.Equal("code (0, 117.38), numbers (0, 117.38)", Shown(output, "Text positions")[0]);
    }

    [Theory]
    [InlineData("0", "Line 0 does not exist!", "(1030.4, 153)", "(886.8, 153)")]
    [InlineData("-12", "Line -12 does not exist!", "(1174, 153)", "(1030.4, 153)")]
    public void GoToAMissingLineWarnsAndTurnsIntoAnErrorOnSubmit(string line, string message, string warningSize, string errorSize)
    {
        var output = Run(TypedLines(3).Concat(new[] { "click Go To Line InputField", "type " + line, "show", "enter", "show", "click Go To Line Button" }).ToArray());
        Assert.Equal("WARNING: " + message, Shown(output, "Error Line InputField")[0]);
        // In both rows the error is 143.6 narrower than the warning, and the longer -12 message
        // makes each size 143.6 wider than for 0.
        Assert.Equal($"White Main GoToDialog, White Finisher GoToDialog {warningSize}", Shown(output, "Go-to dialog")[0]);
        Assert.Equal($"<color=#ff0000>ERROR: {message}</color>", Text("Error Line InputField"));
        Assert.Equal($"Red Main GoToDialog, Red Finisher GoToDialog {errorSize}", Shown(output, "Go-to dialog")[1]);
        Assert.Equal(1, LinearHighlight(Text(CodeLayer)).Item1);
    }

    [Fact]
    public void LoadingAFileFillsTheEditorAndTheSuccessDialogFadesOut()
    {
        var path = TempFile("pointers.cpf", "// a pointer to x\nint x;\nint *p = &x;\nx = *p;");
        // The file replaces the typed text; the success dialog is at full alpha right after
        // loading and gone after 200 frames.
        var output = Run("type old text", "click Load Custom File Button", path, "show", "frames 200");
        Assert.Equal("// a pointer to x\nint x;\nint *p = &x;\nx = *p;", Text("Code InputField"));
        Assert.Equal("1\n2\n3\n4", Text("Newline InputField"));
        var analysis = Get<Utilities.Methods>("GUI").PerformLexemeAndSyntaxAnalysis(Text("Code InputField"));
        Assert.Equal(new[] { "// a pointer to x", "int x;", "int *p = &x;", "x = *p;" }, analysis.Item3);
        Assert.Equal(new[] { "CMNT", "DECL", "BOTH", "ASSI" }, analysis.Item4);
        Assert.Equal("Successful Import Dialog Image (alpha 1.00)", Shown(output, "Dialogs")[0]);
        Assert.Empty(ActiveDialogs());
    }

    [Theory]
    [InlineData("int x;\nint 5;", "ERROR CODE I_NV? on line 2: statement 'int 5;'")]
    [InlineData("int x;\nx == 5;\nint 5;", "ERROR CODE ERR on line 2: statement 'x == 5;'")]
    public void LoadingAnInvalidFileShowsTheErrorDialogAndItsFirstBadLine(string code, string error)
    {
        var output = Run("click Load Custom File Button", TempFile("bad.cpf", code));
        Assert.Contains(error, output);
        Assert.Equal(code, Text("Code InputField"));
        Assert.Equal(new[] { "Error Import Dialog Image" }, ActiveDialogs());
    }

    [Fact]
    public void CancellingTheFileDialogShowsTheCancelledDialogAndKeepsTheCode()
    {
        // An empty path answers the file dialog as a cancel.
        Run("type int x;", "click Load Custom File Button", "");
        Assert.Equal("int x;", Text("Code InputField"));
        Assert.Equal(new[] { "Cancelled Import Dialog Image" }, ActiveDialogs());
    }

    [Fact]
    public void PlayPauseStopDarkenThePressedButtonUntilAFileLoads()
    {
        // Only the pressed Pause darkener is at 0.5; loading a file clears it to 0.
        var output = Run("click Play Button", "click Pause Button", "show", "click Load Custom File Button", TempFile("x.cpf", "int x;"));
        Assert.Contains("Play button clicked!\nPause button clicked!\n", output);
        Assert.Equal("Play 0.0, Pause 0.5, Stop 0.0", Shown(output, "Darkeners")[0]);
        Assert.Equal(0f, DarkenerAlpha("Pause Button"));
    }

    [Fact]
    public void CreditsSaveAndPresetButtonsPrintTheirMessage()
    {
        var output = Run("click Credits Button", "click Save to File Button", "click Load Preset File Button");
        Assert.EndsWith("Credits button clicked!\nSave to file button clicked!\nLoad preset file button clicked!\n", output);
    }

    [Fact]
    public void CursorChangesOverButtonsScrollbarCodeAreaAndBackground()
    {
        // Pressing swaps the click cursor for the clicked one and releasing restores it; the
        // scrollbar handle acts like a button, and the code field shows the caret.
        var output = Run("hover Next Button", "show", "press Next Button", "show", "release", "show", "hover Scrollbar Handle", "show",
            "press Scrollbar Handle", "show", "release", "hover Code InputField", "show", "hover Background", "show");
        Assert.Equal(new[] { "Click Cursor", "Clicked Cursor", "Click Cursor", "Click Cursor", "Clicked Cursor", "Caret Cursor", "Normal Cursor" }, Shown(output, "Cursor"));
    }

    [Fact]
    public void LayersStayAlignedWithTheCode()
    {
        // Erasing 60 characters returns both layers to (0, 0), and the clone field ends up holding
        // the code field's text.
        var output = Run(TypedLines(20).Concat(Repeat("click Next Button", 14)).Concat(new[] { "show", "back 60", "show" }).ToArray());
        Assert.Equal(new[] { "code (0, 117.38), numbers (0, 117.38)", "code (0, 0), numbers (0, 0)" }, Shown(output, "Text positions"));
        Assert.Equal(Text("Code InputField"), Text("Code Clone InputField"));
    }

    [Fact]
    public void FileBrowserSamplesOpenAndSaveFiles()
    {
        // The temp file only supplies a fresh folder for the samples' files.
        var folder = Path.GetDirectoryName(TempFile("unused", ""));
        var text = Path.Combine(folder, "sample.txt");
        var image = Path.Combine(folder, "sample.png");
        // Opening text;text reads two files at once, so the sample text appears twice.
        var output = Run("click Save Text File Sample", text, "click Open Text File Sample", text, "show",
            "click Open Text Files Sample", text + ";" + text, "click Save Image File Sample", image, "click Open Image File Sample", image);
        // Read back with BigGustave, the saved image is 100 by 100 with every pixel red 255, green
        // 0, blue 0.
        var saved = Png.Open(File.ReadAllBytes(image));
        Assert.Equal((100, 100), (saved.Width, saved.Height));
        Assert.All(Enumerable.Range(0, 100 * 100).Select(index => saved.GetPixel(index % 100, index / 100)), pixel => Assert.Equal(((byte)255, (byte)0, (byte)0), (pixel.R, pixel.G, pixel.B)));
        Assert.StartsWith("text \"Example text created by StandaloneFileBrowser\"", Shown(output, "Samples")[0]);
        Assert.Equal("Example text created by StandaloneFileBrowserExample text created by StandaloneFileBrowser", Get<Text>("Sample Output Text").text);
        var opened = (Texture2D)Get<RawImage>("Sample Output Image").texture;
        Assert.Equal(Color.red, opened.GetPixel(99, 0));
    }
}
