/*
 * Holds fixed keyword lists for a few source languages and hands one out by file extension.
 * SplitColorTextBox loads the chosen list into a lookup table and marks every word run that equals
 * an entry. The arrays are static and GetHighlightListe returns them without copying, so every
 * caller asking for a language gets the same array instance, and a write into it would change that
 * list for all later lookups. Entries are compared by exact, case-sensitive text, and duplicates
 * inside a list do no harm because the loader overwrites keys instead of adding them.
 */
using System;
using System.Text;

namespace Video_Syntaxhighlight.ColorText
{
    public class HighlightListen
    {
        /// <summary>
        /// Fallback for every extension not named in the switch, such as ".txt" or a file with no
        /// extension, so those files only get these three words marked.
        /// </summary>
        private static string[] highlightDefault = new string[] { "print", "if", "else" };

        /// <summary>
        /// Used for ".py" files. Because underscores count as word characters when lines are split,
        /// entries such as "__init__" can match as one run.
        /// </summary>
        private static string[] highlightPython = new string[] {
                "print", "input", "if", "else", "elif", "while", "for", "range", "foreach", "str", "int", "double", "type", "input",
                "abs","fabs", "min", "max", "exp", "log10", "ln", "sqrt", "floor", "trunc", "round", "function",
                "try", "exception", "finally",
                "def", "class", "return", "self", "__init__", "__str__"
        }; 

        /// <summary>
        /// Used for ".cs" files. Besides language keywords it lists WPF, registry and string method
        /// names, which are marked wherever they form a whole word run, e.g. "Width" in
        /// "this.Width", where the '.' ends the preceding run.
        /// </summary>
        private static string[] highlightCS = new string[]{ "if", "else", "while", "for", "foreach", "String", "string", "int", "long", "double", "type", "input",
            "Microsoft", "Win32", "using", "System", "new", "Windows", "Controls", "Media", "public",
            "SystemParameters", "PrimaryScreenWidth", "PrimaryScreenHeight", "VirtualScreenLeft", "VirtualScreenWidth", "VirtualScreenHeight",
            "private", "inline", "static", "class",
            "SolidColorBrush", "Color", "Brush", "Brushes", "FromArgb",
            "Width", "Height", "Top", "Left", "MenuItem", "MessageBox",
            "bool", "Length", "Count", "Children", "Header",
            "break", "switch", "case", "true", "false", "summary", "void", "param", "return",
            "Environment", "GetCommandLineArgs", "LastIndexOf",
            "IndexOf", "Substring", "RegistryKey", "catch", "Exception", "ulong", "double", "float", "GetValue",
            "Registry", "CurrentUser", "OpenSubKey", "Show", "ShowDialog"
        };
        
        /// <summary>
        /// Used for ".java" files. Matching is case-sensitive, so "String" is marked but "string"
        /// is not.
        /// </summary>
        private static string[] highlightJava = new string[] {
            "if", "else", "while", "for", "String", "int", "long", "double", "protected", "public", "private", "static", "class",
            "Color", "FromArgb", "boolean", "length", "size", "count", "break", "switch", "case", "true", "false", "return",
            "catch", "Exception", "double", "float", "main", "System", "out", "in", "println", "print", "void", "DecimalFormat", "import"
        };

        /// <summary>
        /// One shared list for all five web extensions in the switch, mixing tag and attribute
        /// names with script, PHP and Java library names. For example, "getElementById" is also
        /// marked in a ".css" file.
        /// </summary>
        private static string[] highlightHTML = new string[] {
            "html", "body", "head", "table", "tr", "th", "td", "input", "type", "h1", "h2" , "h3" , "h4" , "h5" , "h6" , "br", "hr",
            "class", "div", "xmlns", "span", "div", "title", "DOCTYPE", "function", "use", "strict", "action", "submit", "script",
            "form", "hidden", "name", "value", "php", "echo", "print", "class", "include", "include_once", "XMLHttpRequest",
            "let", "var", "onreadystatechange", "new", "open", "send", "alert", "responseText", "innerHTML", "form", "number", "button",
            "onclick", "min", "max", "strict", "XMLHttpRequest", "readyState", "document", "getElementById", "fieldset", "legend", "radio",
            "checked", "true", "false", "PUBLIC", "xml", "version", "encoding", "text", "javascript", "meta", "author", "content", "Administrator",
            "stylesheet", "charset", "UTF", "href", "equiv", "http", "W3C", "DTD", "XHTML", "org", "www", "w3", "xhtml", "Strict", "css", "CDATA",
            "JSON", "parse", "TR", "xhtml1", "dtd", "link", "rel",
            "$_GET", "alert", "append", "array", "body", "as", "bin2hex", "case",
            "charAt", "charCodeAt", "class", "concat", "console", "count", "display ", "do", "document", "double", "Double", "echo",
            "element", "else", "explode", "fetch_array", "float", "for", "format", "fromCharCode", "function",
            "connect_error", "foreach", "getElementById", "getParameterValues", "if", "import", "include", "indexOf", "innerHTML", "int",
            "Integer", "intval", "is_numeric", "is_int", "is_float", "is_bool", "is_string", "is_array", "is_object", "isNaN", "isset",
            "java", "json_encode", "lang", "lastIndexOf", "length", "length", "let", "localeCompare", "localhost", "log", "ltrim", "match",
            "mysqli", "NaN", "new", "NumberFormatException", "onreadystatechange", "open", "out", "page", "parseDouble", "parseFloat", "parseInt",
            "preg_match", "print", "println", "push", "query", "readyState", "reflect", "RegExp", "replace", "responseText", "request", "return",
            "root", "rtrim", "search", "send", "SimpleDateFormat", "slice", "split", "str_split", "strict", "String", "StringBuilder", "strlen",
            "str_replace", "strtok", "strtoupper", "style", "substr", "substring", "this", "toExponential", "toFixed", "toLocaleLowerCase",
            "toLocaleUpperCase", "toLowerCase", "toPrecision", "toString", "toUpperCase", "trim", "trim", "use", "util", "valueOf", "var", "value",
            "while", "window", "catch", "null", "getParameter", "boolean", "Boolean", "double", "Double", "true", "false", "intValue", "FileInputStream",
            "FileOutputStream", "DataInputStream", "DataOutputStream", "PrintStream", "close",
            "IOException", "Exception", "FileNotFoundException", "finally", "Connection", "Statement", "ResultSet", "DriverManager",
            "getConnection", "createStatement", "executeQuery", "executeUpdate", "try", "ArrayList", "Class", "forName", "next", "getString", "add", "XMLHttpRequest"};

        /// <summary>
        /// The extension includes its leading dot, as FileInfo.Extension gives it, and is matched
        /// case-insensitively.
        /// </summary>
        public static string[] GetHighlightListe(string extension)
        {
            // ToLower lets ".PHP" or ".Cs" reach the same case as their lowercase forms. A null
            // extension throws here, while the empty string FileInfo gives for a name without a
            // dot falls to the default list.
            switch (extension.ToLower())
            {   
                // These five labels fall through to one return, so each of them yields the same
                // array.
                case ".html":
                case ".xhtml":
                case ".htm":
                case ".php":
                case ".css":
                    return highlightHTML;

                case ".cs": return highlightCS;
              
                case ".py": return highlightPython;
                    
                case ".java": return highlightJava;                   
                    
                default:
                    return highlightDefault;      
            }
        }
    }
}
