/*
 * Splits text into lines, splits each line into runs of characters that share one colour category,
 * and then tags each run whose exact text is a keyword for the file's language. The constructor
 * loads the list from HighlightListen into a hashtable. splitText then fills the public
 * gesamtliste with one StringList per source line in order, each holding its ColorString runs in
 * order, which MyTextBox turns into coloured paragraphs. A '#' or '//' in a line starts a trailing
 * comment run, and keyword marking skips comment runs. splitText rebuilds gesamtliste on each
 * call, so readers must take it after the call returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Video_Syntaxhighlight.ColorText
{
    public class SplitColorTextBox
    {
        /// <summary>
        /// Categories a run can carry. highlight is not produced by the character checks in
        /// splitText; it is set afterwards when a run matches a keyword.
        /// </summary>
        public enum ColorTyp { highlight, text, space, specialchars, comments}

        /// <summary>
        /// A run of adjacent characters of one category. Concatenating a line's runs in order gives
        /// the line after its leading white space is removed.
        /// </summary>
        public class ColorString
        {
            public StringBuilder sb = new StringBuilder();
            public ColorTyp colortyp = ColorTyp.text;
        }

        public class StringList
        {
            public List<ColorString> colorstrings = new List<ColorString>();
        }

 
        private string[] highlightItems;
        /// <summary>
        /// Maps each keyword to itself, so a lookup is non-null exactly when the run's text is a
        /// keyword. Hashtable string keys compare by ordinal, case-sensitive equality.
        /// </summary>
        private Hashtable hashtableHighlightItems = new Hashtable();

        private string editText;

        public List<StringList> gesamtliste = new List<StringList>();

        private string[] lines;


        public SplitColorTextBox(string ext)
        {
            highlightItems = HighlightListen.GetHighlightListe(ext);

            foreach (string item in highlightItems)
            {
                // The indexer is used instead of Add, which would throw on the duplicate entries
                // some lists contain, such as "input" twice in the Python list.
                hashtableHighlightItems[item] = item;
            }
        }

        ///<summary>
        /// Den ColorTyp prüfen
        /// - Erwartet wird nur eine Abfrage für ein einzelnes Zeichen::
        /// - 0-9
        /// - a-z
        /// - A-z
        /// - Leertaste
        /// - Sonderzeichen 
        /// 
        /// Falls mehr als 1 Zeichen übergeben wird, meldet die Funktion nur beim 1. Zeichen.
        /// Die restlichen Zeichen müssen nochmals geprüft werden.
        ///</summary>
        private ColorTyp checkColorTyp(bool html, char ch)
        {
            try
            {
                int ch1 = ch;

                if ((ch1 >= 'A' && ch1 <= 'Z') || (ch1 >= 'a' && ch1 <= 'z') || (ch1 >= '0' && ch1 <= '9') || ch1 == 'Ü' || ch1 == 'Ä' || ch1 == 'Ö' || ch1 == 'ü' || ch1 == 'ä' || ch1 == 'ö' || ch1 == 'ß')
                {
                    if (html)
                        return ColorTyp.highlight;
                    else
                        return ColorTyp.text;
                }
                else if (ch1 == ' ')
                {
                    return ColorTyp.space;
                }
                else if ((ch1 >= '!' && ch1 <= '/') || (ch1 >= ':' && ch1 <= '@') || (ch1 >= '[' && ch1 <= '`') || (ch1 >= '{' && ch1 <= '~'))
                {
                    // Reached for the four ranges in the condition above, which together cover
                    // every printable ASCII sign that is not a letter, digit or space: 0x21–0x2F,
                    // 0x3A–0x40, 0x5B–0x60 and 0x7B–0x7E.
                    return ColorTyp.specialchars;
                }
                else
                {
                    // Any other character, such as a tab or an accented letter like 'é', is
                    // reported through Basis.Message and then treated as text.
                    Basis.Message("Fehlerhafte Abfrage in checkColorTyp: char: " + ch.ToString(), "Info");
                    return ColorTyp.text;
                }
            }
            catch (Exception ex)
            {
                Basis.ErrorMsg("Exception im checkColorTyp\r\n" + ex.ToString(), "Fehler");
                return ColorTyp.text;
            }
        }

        private ColorTyp checkColorTypScript(char ch)
        {
            try
            {
                int ch1 = ch;

                // Same word class as checkColorTyp plus '_', so "__init__" or "my_var" stays one
                // run and can match a keyword as a whole.
                if ((ch1 >= 'A' && ch1 <= 'Z') ||
                    (ch1 >= 'a' && ch1 <= 'z') ||
                    (ch1 >= '0' && ch1 <= '9') ||
                    ch1 == '_' ||
                    ch1 == 'Ü' || ch1 == 'Ä' || ch1 == 'Ö' || ch1 == 'ü' || ch1 == 'ä' || ch1 == 'ö' || ch1 == 'ß')
                {
                    return ColorTyp.text;
                }
                else if (ch1 == ' ')
                {
                    return ColorTyp.space;
                }
                else
                {
                    // Everything else counts as a sign here, including tabs, a leftover '\r' and
                    // letters outside the listed set. For example, 'é' in "café" splits the word
                    // into the runs "caf" and "é".
                    return ColorTyp.specialchars;
                }
            }
            catch (Exception ex)
            {
                Basis.ErrorMsg("Exception im checkColorTypScript\r\n" + ex.ToString(), "Fehler");
                return ColorTyp.text;
            }
        }


      

        #region Nutzung der Parser.ColorText

        public void splitText(string text)
        {
            editText = text;

            string[] splitter = new string[1];
            // A single "\r\n" anywhere makes CRLF the separator for the whole text; otherwise "\n"
            // is used. Example: "a\r\nb\n" splits into "a" and "b\n".
            if (text.IndexOf("\r\n") >= 0)
                splitter[0] = "\r\n";
            else
                splitter[0] = "\n";

            // Teile den mitgegebenen Text in Zeilen auf
            lines = editText.Split(splitter, StringSplitOptions.None);

            try
            {
                // An empty text still yields one empty StringList, since Split returns one empty
                // line for it.
                gesamtliste.Clear();

                StringList list = null;
                ColorString colorstring = null;

                // Each line is first stripped of all leading white space, spaces as well as tabs,
                // because TrimStart with an empty array trims white space.
                foreach (string l in lines)
                {
                    // erstmal TABS loeschen
                    string line = l.TrimStart(new char[] { });

                    list = new StringList();
                    gesamtliste.Add(list);
                    colorstring = null;
                    int pos = 0;
                    ColorString lastcomment = null;

                    List<LineAbschnitt> lAbschnitte = new List<LineAbschnitt>();
                    // The queue starts with the whole line as one unfinished section. A finished
                    // section is added as it is; an unfinished one is cut at the comment marker
                    // and split into runs.
                    lAbschnitte.Add(new LineAbschnitt(line));

                    while (lAbschnitte.Count > 0)
                    {
                        LineAbschnitt la = lAbschnitte[0];
                        lAbschnitte.RemoveAt(0);
                        if (la.isFertig)
                        {
                            list.colorstrings.Add(la.colorstring);
                        }
                        else
                        {
                            string l1 = la.line;
                            lastcomment = null;
                            // Checked in this order, so when both "#" and "//" appear, whichever
                            // marker comes first is where the comment begins. Example: "a // b #
                            // c" first splits at "#", then at "//", leaving "// b # c" as the
                            // comment: l1 is a start of la.line, so pos holds in both.
                            pos = l1.IndexOf("#");
                            if (pos >= 0)
                            {
                                string comment = l1.Substring(pos);
                                l1 = l1.Substring(0, pos);
                                lastcomment = new ColorString();
                                lastcomment.colortyp = ColorTyp.comments;
                                lastcomment.sb.Append(comment);
                            }
                            pos = l1.IndexOf("//");
                            if (pos >= 0)
                            {
                                string comment = la.line.Substring(pos);
                                l1 = l1.Substring(0, pos);
                                lastcomment = new ColorString();
                                lastcomment.colortyp = ColorTyp.comments;
                                lastcomment.sb.Append(comment);
                            }
                            // A new run starts whenever the category differs from the previous
                            // character's. Example: "x = 10;" gives the runs "x", " ", "=", " ",
                            // "10", ";" with the types text, space, specialchars, space, text,
                            // specialchars.
                            foreach (Char c in l1)
                            {
                                if (colorstring == null)
                                {
                                    colorstring = new ColorString();
                                    list.colorstrings.Add(colorstring);
                                    colorstring.colortyp = checkColorTypScript(c);
                                    colorstring.sb.Append(c);
                                }
                                else
                                {
                                    ColorTyp newcolortyp = checkColorTypScript(c);
                                    if (colorstring.colortyp == newcolortyp)
                                    {
                                        colorstring.sb.Append(c);
                                    }
                                    else
                                    {
                                        colorstring = new ColorString();
                                        list.colorstrings.Add(colorstring);
                                        colorstring.colortyp = newcolortyp;
                                        colorstring.sb.Append(c);
                                    }
                                }
                            }

                            if (lastcomment != null)
                            {
                                list.colorstrings.Add(lastcomment);
                            }
                        }
                    }

                    // Farbmarkierung bearbeiten
                    foreach (ColorString x in list.colorstrings)
                    {
                        // Comment runs keep their type even if their text is a keyword. Every
                        // other run whose full text is in the table becomes highlight, so "print"
                        // matches but "printf" or "Print" does not.
                        if (x.colortyp != ColorTyp.comments)
                        {
                            string t = x.sb.ToString();
                            if (hashtableHighlightItems[t] != null)
                            {
                                x.colortyp = ColorTyp.highlight;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On an exception the error is shown, and gesamtliste keeps the rows built so far.
                Basis.ErrorMsg("Exception im splitText\r\n" + ex.ToString(), "Fehler");
            }
        }

        #endregion

      
        #region Abschnitte in Zeilen
        /// <summary>
        /// One piece of a line waiting in splitText's queue: either raw text still to be split
        /// (line) or an already finished run (colorstring), with isFertig choosing which.
        /// </summary>
        private class LineAbschnitt
        {
            public bool isFertig = false;
            public bool setComment = false;

            public string line = "";
            public ColorString colorstring;

            public LineAbschnitt(string line)
            {
                this.line = line;
            }

            public LineAbschnitt(ColorString colorstring)
            {
                this.colorstring = colorstring;
            }
        }
        #endregion 
    }
}
