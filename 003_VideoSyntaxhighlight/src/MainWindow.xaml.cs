/*
 * Lets the user pick a file with an open dialog and hands its whole text and path to myTextBox for
 * display; the Save menu asks that same box to save.
 */
using Microsoft.Win32;
using System.IO;
using System.Windows;

namespace Video_Syntaxhighlight
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void mnOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // ShowDialog returns a nullable bool, so only OK reads the file; Cancel or closing the
            // dialog leaves the box unchanged.
            if (dialog.ShowDialog() == true)
            {
                myTextBox.setText(File.ReadAllText(dialog.FileName), dialog.FileName);
            }
        }

        private void mnSave_Click(object sender, RoutedEventArgs e)
        {
            myTextBox.saveFile();
        }
    }
}
