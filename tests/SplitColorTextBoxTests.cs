/*
 * Tests how SplitColorTextBox breaks text into lines and each line into coloured runs. A box is
 * built for a file extension, and splitText fills gesamtliste with one entry per line; each
 * entry's colorstrings pair a StringBuilder with a ColorTyp. The tests check which keyword list
 * each extension selects and that spaces, special characters and plain text form separate runs.
 * They also check that the first comment marker of either kind takes the rest of the line, that a
 * keyword inside a longer word stays text, and that both \r\n and \n end a line.
 */
using System.Linq;
using Video_Syntaxhighlight.ColorText;
using Xunit;
using ColorTyp = Video_Syntaxhighlight.ColorText.SplitColorTextBox.ColorTyp;

namespace Program.Tests
{
    public class SplitColorTextBoxTests
    {
        /// <summary>
        /// Turns one line's runs into (text, type) pairs in order, so a whole line can be compared
        /// with a single Assert.Equal.
        /// </summary>
        static (string, ColorTyp)[] runs(SplitColorTextBox split, int line)
        {
            return split.gesamtliste[line].colorstrings.Select(c => (c.sb.ToString(), c.colortyp)).ToArray();
        }

        static SplitColorTextBox split(string ext, string text)
        {
            SplitColorTextBox split = new SplitColorTextBox(ext);
            split.splitText(text);
            return split;
        }

        [Fact]
        public void CSharpLineGivesItsRuns()
        {
            // The digit 1 is expected as text, while =, + and ; are special characters.
            SplitColorTextBox s = split(".cs", "int x = a+1; // note");

            Assert.Single(s.gesamtliste);
            Assert.Equal(new[] {
                ("int", ColorTyp.highlight), (" ", ColorTyp.space), ("x", ColorTyp.text), (" ", ColorTyp.space),
                ("=", ColorTyp.specialchars), (" ", ColorTyp.space), ("a", ColorTyp.text), ("+", ColorTyp.specialchars),
                ("1", ColorTyp.text), (";", ColorTyp.specialchars), (" ", ColorTyp.space), ("// note", ColorTyp.comments)
            }, runs(s, 0));
        }

        [Theory]
        [InlineData(".py", "def", ColorTyp.highlight)]
        [InlineData(".CS", "using", ColorTyp.highlight)]
        [InlineData(".htm", "div", ColorTyp.highlight)]
        [InlineData(".xyz", "print", ColorTyp.highlight)]
        [InlineData(".xyz", "def", ColorTyp.text)]
        public void ExtensionPicksTheList(string ext, string word, ColorTyp expected)
        {
            Assert.Equal(new[] { (word, expected) }, runs(split(ext, word), 0));
        }

        [Theory]
        [InlineData("x # note", "# note")]
        [InlineData("a // b # c", "// b # c")]
        public void FirstMarkerStartsTheComment(string line, string comment)
        {
            Assert.Equal((comment, ColorTyp.comments), runs(split(".py", line), 0).Last());
        }

        [Fact]
        public void KeywordInsideALongerWordStaysText()
        {
            // "internal" begins with the keyword int but is expected as a single text run.
            Assert.Equal(new[] { ("internal", ColorTyp.text) }, runs(split(".cs", "internal"), 0));
        }

        [Theory]
        [InlineData("ab\r\ncd")]
        [InlineData("ab\ncd")]
        public void EachLineHasItsOwnRuns(string text)
        {
            SplitColorTextBox s = split(".cs", text);

            Assert.Equal(2, s.gesamtliste.Count);
            Assert.Equal(new[] { ("ab", ColorTyp.text) }, runs(s, 0));
            Assert.Equal(new[] { ("cd", ColorTyp.text) }, runs(s, 1));
        }
    }
}
