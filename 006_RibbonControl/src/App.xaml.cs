/*
 * Keeps track of one database file path in a ribbon window, driven by three routed commands. The
 * command bindings are added when the window loads. New and Open set the path and Close clears it.
 * Close is enabled only while a path is set.
 */
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.Win32;


namespace RibbonControl {
	public partial class App : System.Windows.Application {
	}


	
	
	public partial class MainWindow : RibbonWindow {

		/// <summary>
		/// Null means no database is open; CheckCanExecuted reads this to enable or disable Close.
		/// </summary>
		string databasefile = null;
		public MainWindow() {
			InitializeComponent();
		}

		void Window_Loaded(object sender, RoutedEventArgs e) {
			setGUI();
		}

		void setGUI() {
			// Only Close gets a CanExecute handler, so New and Open stay enabled at all times.
			CommandBindings.Add(new CommandBinding(MyCommands.NewDBFile,NewDBFileExecuted));
			CommandBindings.Add(new CommandBinding(MyCommands.OpenDBFile,OpenDBFileExecuted));
			CommandBindings.Add(new CommandBinding(MyCommands.Close,CloseExecuted,CheckCanExecuted));
		}

	void CheckCanExecuted(object sender, CanExecuteRoutedEventArgs e) {
		e.CanExecute = databasefile!=null;
	}



		void NewDBFileExecuted(object sender, ExecutedRoutedEventArgs e) {
			// Sets a fixed file name without touching the disk, which is enough to enable Close.
			databasefile="abc.fdb";
		}
		void OpenDBFileExecuted(object sender, ExecutedRoutedEventArgs e) {
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Datenbank (*.fdb)|*.fdb|Alle Dateien (*.*)|*.*";
			// ShowDialog returns a nullable bool, so a cancelled dialog leaves the previous path
			// in place.
			if (dialog.ShowDialog() == true) {
				databasefile=dialog.FileName;
			}
		}
		void CloseExecuted(object sender, ExecutedRoutedEventArgs e) {
			databasefile=null;
		}
		 
	}





	
	
 	/// <summary>
 	/// Creates each command once in the static constructor, so every binding shares the same
 	/// instances.
 	/// </summary>
 	public class MyCommands {

		//OPEN    
        private static RoutedUICommand openDBFile;
		//NEW
        private static RoutedUICommand newDBFile;
		//Close
        private static RoutedUICommand close;


//Constructor
        static MyCommands() {
			//NEW
            newDBFile = new RoutedUICommand("Neue Datenbank", "newDatabase", typeof(MyCommands));
            newDBFile.InputGestures.Add(new KeyGesture(Key.N,ModifierKeys.Control));
			//OPEN
            openDBFile = new RoutedUICommand("Öffnen einer Datenbank", "openDatabase", typeof(MyCommands));
            // Ctrl+O triggers Open, while Close, created next, gets no key gesture.
            openDBFile.InputGestures.Add(new KeyGesture(Key.O,ModifierKeys.Control));
			//Close
			close = new RoutedUICommand("Schließen", "close", typeof(MyCommands));
			
        }

		public static RoutedUICommand OpenDBFile{ get{return openDBFile;}}
		public static RoutedUICommand NewDBFile{ get{return newDBFile;}}
		public static RoutedUICommand Close{ get{return close;}}


    }//MyCommands


}
