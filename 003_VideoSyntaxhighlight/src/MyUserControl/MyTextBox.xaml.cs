/*
 * A WPF editor control that shows one file's text in a RichTextBox, coloured by the runs
 * SplitColorTextBox produces, beside a column of line numbers. setText must come first: it builds
 * the SplitColorTextBox for the file's extension, and parseText does nothing until one exists.
 * parseText replaces the whole FlowDocument with one Paragraph per line and one coloured Run per
 * run, so formatting again after edits goes through createColorText, which also restores the
 * caret. Tabs live in the editor as the ⟶ sign; the Tab key, paste, copy and save convert between
 * the two, and a 100 ms timer keeps the line-number column scrolled with the editor.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Video_Syntaxhighlight.ColorText;

namespace Video_Syntaxhighlight.MyUserControl
{
    public partial class MyTextBox : UserControl
    {
        /// <summary>
        /// The sign the editor shows in place of each tab character. It must be a character that
        /// real text never contains, or saving would turn it into a tab.
        /// </summary>
        private const string C_TAB = "⟶";

        private Brush brushNormalText = new SolidColorBrush(Colors.Black);
        private Brush brushSpecialChars = new SolidColorBrush(Colors.Red);
        private Brush brushComment = new SolidColorBrush(Colors.LightYellow);
        private Brush brushHighlight = new SolidColorBrush(Colors.LightBlue);
        private Brush brushLinenumber = new SolidColorBrush(Colors.LightBlue);
        private Brush brushBackground = new SolidColorBrush(Colors.White);
        private Brush brushBackgroundLinenumber = new SolidColorBrush(Colors.LightGray);

        private SplitColorTextBox splitColorTextBox = null; 

        private bool createRtf = false;
        private FlowDocument flowdoc;

        private DispatcherTimer dispatcherTimer = new DispatcherTimer();

        private StringBuilder sb = new StringBuilder();
        private string text = "";
        private string filename = "";

        public MyTextBox()
        {
            InitializeComponent();
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;

            flowdoc = new FlowDocument();
            this.editor.Document = flowdoc;

            // editor und editorRownr mit Inhalt fuellen
            int maxRows = 999;
            sb.Clear();
            // Writes 998 numbered rows, "001 " to "998 ", each ended by a line break. i starts at
            // 1 and stops before maxRows, so lines past 998 get no number.
            for (int i = 1; i < maxRows; i++)
            {
                sb.Append(i.ToString("000"));
                sb.AppendLine(" ");
            }
            editorRownr.Text = sb.ToString();

            DockPanel.SetDock(this.wrapPanel, Dock.Bottom);

            this.setColors(false);

            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(100);
            dispatcherTimer.Start();
        }

        public void setText(string text, string filename)
        {
            this.text = text;
            this.filename = filename;

            // FileInfo.Extension includes the dot, e.g. "main.PY" gives ".PY", which
            // GetHighlightListe lowercases. An empty or invalid path makes this constructor throw.
            System.IO.FileInfo file = new System.IO.FileInfo(filename);
            string ext = file.Extension;

            splitColorTextBox = new SplitColorTextBox(ext);

            parseText(text);
            lDatei.Content = Basis.getFilename(filename);
            lDatei.ToolTip = filename;

            this.createRtf = false;
        }

        public void setColors(bool mitFormat = true)
        {
            // Colours come from Basis.getColor with the values held in MyRegistry, replacing the
            // defaults set in the field initializers.
            this.brushNormalText = Basis.getColor(MyRegistry.NormalTextColor);
            this.brushHighlight = Basis.getColor(MyRegistry.HighlightColor);
            this.brushSpecialChars = Basis.getColor(MyRegistry.SpecialCharsColor);
            this.brushComment = Basis.getColor(MyRegistry.CommentColor);
            this.brushLinenumber = Basis.getColor(MyRegistry.LinenumberColor);
            this.brushBackground = Basis.getColor(MyRegistry.BackgroundColor);
            this.brushBackgroundLinenumber = Basis.getColor(MyRegistry.BackgroundLinenumberColor);

            this.editor.Foreground = brushNormalText;
            this.editor.Background = brushBackground;

            this.editorRownr.Background = brushBackgroundLinenumber;
            this.editorRownr.Foreground = this.brushLinenumber;

            this.wrapPanel.Background = this.brushBackground;
            this.lDatei.Foreground = this.brushNormalText;
            this.lDatei.Background = this.brushBackground;

            // Each Run carries its own Foreground, so changing editor.Foreground alone leaves
            // existing text in the old colours. mitFormat rebuilds the runs with the new brushes.
            if (mitFormat)
            {
                this.createColorText();
            }
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Asks WPF to re-evaluate CanExecute for all commands on each tick, i.e. ten times a
            // second.
            CommandManager.InvalidateRequerySuggested();

            // Copies the editor's vertical offset to the line-number box only when they differ, so
            // the numbers follow editor scrolling within one tick.
            if (this.editorRownr.VerticalOffset != this.editor.VerticalOffset)
            {
                double scrollpos = this.editor.VerticalOffset;
                this.editorRownr.ScrollToVerticalOffset(scrollpos);
            }
        }

        public void createColorText()
        {
            // The caret is kept as a count of insertion positions because parseText clears the
            // blocks, and a TextPointer into the old content would no longer lie in the new
            // document.
            int pos = GetIntPosition(this.editor.CaretPosition, this.editor);
            parseText(this.EditorText);
            if (pos >= 0)
            {
                try
                {
                    // pos is the number of steps from ContentStart minus one, while SetIntPosition
                    // walks intPosition steps, so pos + 1 lands where the caret was.
                    SetIntPosition(pos + 1, this.editor);
                }
                catch (Exception)
                {
                    SetIntPosition(pos, this.editor);
                }
            }
        }

        private void parseText(string text)
        {
            if (splitColorTextBox == null)
                return;

            splitColorTextBox.splitText(text);
            List<SplitColorTextBox.StringList> gesliste = splitColorTextBox.gesamtliste;

            Paragraph paragraph = null;
            // All blocks are removed first, so the document holds only the freshly parsed lines,
            // and any hand formatting is lost.
            flowdoc.Blocks.Clear();

           
            foreach (SplitColorTextBox.StringList inlist in gesliste)
            {
                paragraph = new Paragraph();
                foreach (SplitColorTextBox.ColorString colorString in inlist.colorstrings)
                {
                    Brush brush;
                    // Space runs share the sign brush with specialchars.
                    switch (colorString.colortyp)
                    {
                        case SplitColorTextBox.ColorTyp.highlight:
                            {
                                brush = this.brushHighlight;
                                break;
                            }
                        case SplitColorTextBox.ColorTyp.space:
                            {
                                brush = this.brushSpecialChars;
                                break;
                            }
                        case SplitColorTextBox.ColorTyp.specialchars:
                            {
                                brush = this.brushSpecialChars;
                                break;
                            }
                        case SplitColorTextBox.ColorTyp.text:
                            {
                                brush = this.brushNormalText;
                                break;
                            }
                        case SplitColorTextBox.ColorTyp.comments:
                            {
                                brush = this.brushComment;
                                break;
                            }
                        default:
                            {
                                brush = this.brushNormalText;
                                break;
                            }
                    }

                    // Each Run holds its run's characters unchanged, so a paragraph's text equals
                    // the trimmed source line.
                    paragraph.Inlines.Add(new Run(colorString.sb.ToString()) { Foreground = brush });
                }
                // the paragraph to the rich text box...
                flowdoc.Blocks.Add(paragraph);
            }
          
        }

        /// <summary>
        /// Inserts at the caret, replacing any selection, by pasting through the clipboard. sText
        /// stays on the clipboard afterwards, and, unlike Paste, tabs in it are inserted unchanged.
        /// </summary>
        public void InsertZeile(string sText, int offset = 0)
        {
            Clipboard.Clear();
            Clipboard.SetText(sText);
            this.createRtf = true;
            editor.Paste();
            this.createRtf = false;
        }

        public void InsertText(string sText)
        {
            Clipboard.Clear();
            Clipboard.SetText(sText);
            this.createRtf = true;
            editor.Paste();
            this.createRtf = false;
        }

        public string EditorText
        {
            get
            {
                TextRange range = new TextRange(this.editor.Document.ContentStart, this.editor.Document.ContentEnd);
                string text = range.Text;
                
                // TextRange ends every paragraph with "\r\n", and only the last one is dropped.
                // Two paragraphs "a" and "b" read as "a\r\nb" and so parse back into two lines,
                // not three.
                if (text.EndsWith("\r\n"))
                    text = text.Substring(0, text.Length - 2);
                return text;
            }
            set
            {
                TextRange range = new TextRange(this.editor.Document.ContentStart, this.editor.Document.ContentEnd);
                // Setting the range text replaces all content with unformatted text; colours
                // return only after createColorText.
                range.Text = value;
            }
        }

        public void setFontsize(int size)
        {
            this.editor.FontSize = size;
            this.lDatei.FontSize = size;
            this.editorRownr.FontSize = size;
        }

        /// <summary>
        /// Writes the editor text with each ⟶ sign saved as a tab again. On any failure the user
        /// sees a message and the exception goes no further.
        /// </summary>
        private void saveData()
        {
            try
            {
                string text = this.EditorText;                
                // File.WriteAllText overwrites the file as UTF-8 without a byte order mark. Line
                // breaks are written as the "\r\n" that TextRange gives, whatever the file used
                // before.
                System.IO.File.WriteAllText(filename, text.Replace(C_TAB, "\t"));
            }
            catch (Exception)
            {
                Basis.ErrorMsg("Die Datei konnte nicht gespeichert werden\r\n" + filename, "Fehler");
            }
        }
        
        public void saveFile()
        {
            saveData();
        }

        #region Kontext-Menu

        private string getTabs(int tablength)
        {
            // Returns tablength copies of ⟶: 3 gives "⟶⟶⟶", and zero or a negative length gives
            // "".
            string tabs = "";
            for (int i = 0; i < tablength; i++)
            {
                tabs = tabs + C_TAB;
            }
            return tabs;
        }
        private void MnCut_Click(object sender, RoutedEventArgs e)
        {
            editor.Cut();
        }

        private void MnCopy_Click(object sender, RoutedEventArgs e)
        {
            this.Copy();
        }


        /**
         * Kopieren
         * - im Clipboard die ⟶ durch TABs ersetzen
         */
        public void Copy()
        {
            editor.Copy();
            Thread.Sleep(50);
            // Reads the copy back as plain text with each ⟶ turned into a tab, then replaces the
            // whole clipboard with it. Other programs therefore get real tabs, and no rich-text
            // formats remain.
            string text = Clipboard.GetText().Replace(C_TAB, "\t");
            
            Clipboard.Clear();
            Clipboard.SetText(text);
        }

        /**
         * Einfuegen
         * - im Clipboard die TABs durch ⟶ ersetzen
         */
        public void Paste()
        {
            // Converting before editor.Paste makes tabs from other programs appear as ⟶, matching
            // what the Tab key inserts.
            Clipboard.SetText(Clipboard.GetText().Replace("\t", C_TAB), TextDataFormat.UnicodeText);
            editor.Paste();
        }

      
        
        private void MnPaste_Click(object sender, RoutedEventArgs e)
        {
            // Paste converts again, but a second replace finds no tabs left, so the result is the
            // same.
            Clipboard.SetText(Clipboard.GetText().Replace("\t", C_TAB), TextDataFormat.UnicodeText);
            this.Paste();
        }

        private void MnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            editor.SelectAll();
        }

        private void MnFormat_Click(object sender, RoutedEventArgs e)
        {
            this.createColorText();
        }

        #endregion

      
        #region Textposition allgemein
        /**
         * Den Wert der Position im Editor holen
         */
        private int GetIntPosition(TextPointer pointerPosition, RichTextBox rtb)
        {
            int point = -1;
            try
            {
                // Walks insertion positions from ContentStart until it meets pointerPosition,
                // starting at -1 so the first step counts as 0. If the walk passes the end, the
                // null pointer throws, the catch stops the walk and the count so far is returned.
                for (TextPointer p = rtb.Document.ContentStart; p.CompareTo(pointerPosition) != 0; p = p.GetNextInsertionPosition(LogicalDirection.Forward))
                {
                    point += 1;
                }
            }
            catch (Exception)
            {
            }
            return point;
        }

        /**
        * Setzen der Position im Editor
        */
        private void SetIntPosition(int intPosition, RichTextBox rtb)
        {
            TextPointer p0 = null;
            try
            {
                TextPointer p = rtb.Document.ContentStart;

                // Walks intPosition insertion positions forward from ContentStart; zero or a
                // negative value leaves p at ContentStart.
                for (int i = 1; i <= intPosition; i++)
                {
                    p = p.GetNextInsertionPosition(LogicalDirection.Forward);
                    p0 = p;
                }

                rtb.CaretPosition = p;
            }
            catch (Exception)
            {
                if (p0 != null)
                {
                    rtb.CaretPosition = p0;
                }
            }
        }
        #endregion


        /// <summary>
        /// Runs before the RichTextBox handles the key itself.
        /// </summary>
        private void editor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool controlKeyDown = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control);
            bool shiftKeyDown = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift);
            // Ctrl+Shift+N is swallowed so the RichTextBox never acts on it.
            if (controlKeyDown && shiftKeyDown && e.Key == Key.N)
            {
                e.Handled = true;
                return;
            }

            // Tab without modifiers inserts ⟶ by pasting it through the clipboard, then puts back
            // the earlier clipboard text; only text survives this, and other clipboard formats are
            // lost. Shift+Tab and Ctrl+Tab skip this branch and stay unhandled.
            if (Keyboard.IsKeyDown(Key.Tab) && Keyboard.Modifiers == ModifierKeys.None)
            {
                e.Handled = true;
                string oldText = Clipboard.GetText();
                Clipboard.SetDataObject(C_TAB);
                editor.Paste();
                Clipboard.SetDataObject(oldText);
            }

            

            if (e.KeyboardDevice.IsKeyDown(Key.LeftAlt))
            {
                // Left Alt ends the handler here and leaves the key to the RichTextBox and the
                // window.
                e.Handled = false;
                return;
            }

            // Ctrl shortcuts are routed to this control's own methods so tab conversion applies.
            // Ctrl+X uses editor.Cut directly, so cut text keeps its ⟶ signs. Any other Ctrl key
            // is left unhandled.
            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.A)
                {
                    e.Handled = true;
                    editor.SelectAll();
                    return;
                }

                else if (e.Key == Key.V)
                {
                    e.Handled = true;
                    Clipboard.SetText(Clipboard.GetText().Replace("\t", C_TAB), TextDataFormat.UnicodeText);
                    this.Paste();
                    return;
                }

                else if (e.Key == Key.C)
                {
                    e.Handled = true;
                    this.Copy();
                    return;
                }
                else if (e.Key == Key.X)
                {
                    e.Handled = true;
                    editor.Cut();
                    return;
                }
              
            }
        }
    }
}
