/*
 * Runs single lines through the lexical and syntax analyzers directly. Analyze passes the first
 * lexical entry's three fields to the syntax stage and returns that entry's kind beside the syntax
 * verdict, so an accepted line yields the same kind twice.
 */
using UnityEngine;
using Utilities;
using Xunit;

// The scene list is one static list, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AnalyzerTests
{
    // One line through both analyzers, as Methods chains them on the GUI object.
    private static (string, string) Analyze(string line)
    {
        var gui = new GameObject("GUI");
        var entry = gui.AddComponent<LexemeAnalyzer>().PerformLexicalAnalysis(line)[0];
        return (entry[2], gui.AddComponent<SyntaxAnalyzer>().PerformSyntaxAnalysis(entry[0], entry[1], entry[2]));
    }

    [Theory]
    [InlineData("int *p;", "DECL")]
    [InlineData("x = *p;", "ASSI")]
    [InlineData("pointer = &x;", "ASSI")]
    [InlineData("int *p = &x;", "BOTH")]
    [InlineData("// p points at x", "CMNT")]
    [InlineData("", "NONE")]
    public void AcceptsEachKindOfLine(string line, string kind)
    {
        Assert.Equal((kind, kind), Analyze(line));
    }

    [Theory]
    [InlineData("x = y = z;", "ERR", "f")]
    [InlineData("int 5;", "DECL", "I_NV?")]
    [InlineData("int &x;", "DECL", "I_&V?")]
    [InlineData("int *(&x);", "DECL", "I_DV?")]
    [InlineData("5x = y;", "ASSI", "ERR")]
    public void RejectsWhatTheSyntaxStageCatches(string line, string lexicalKind, string verdict)
    {
        // Rejected lines get an error verdict from the syntax stage; x = y = z; is already ERR
        // lexically and then gets f.
        Assert.Equal((lexicalKind, verdict), Analyze(line));
    }

    [Fact]
    public void SplitsTextIntoOneEntryPerLineInOrder()
    {
        var lines = new GameObject("GUI").AddComponent<LexemeAnalyzer>().PerformLexicalAnalysis("int x;\n\n// end");
        // The blank middle line still gets its own NONE entry, so three lines give three entries.
        Assert.Equal(new[] { "DECL", "NONE", "CMNT" }, lines.ConvertAll(entry => entry[2]));
    }
}
