using System.Windows;
using System.Windows.Controls;
namespace TabControl_CloseButton
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window, IDeleteTabExecuted
    {
        public MainWindow()
        {
            InitializeComponent();
        }
        //ウィンドウがロードされたときのイベントハンドラ
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        //タブを増やす
        public void insertFile()
        {

            // The tab gets this window as its close target; its close button selects the tab
            // first, so the tab whose button was pressed is removed.
            MyTabItem tabItem = new MyTabItem(this);

            // Numbering counts existing items, including the static first tab, so the first added
            // tab is "2. TabItem"; after removals numbers can repeat.
            tabItem.Title = (tabControl1.Items.Count + 1) + ". TabItem";

            tabItem.FontSize = 14;
            TextBox textbox = new TextBox();
            tabItem.Content = textbox;

            tabControl1.Items.Add(tabItem);
            textbox.TextWrapping = TextWrapping.NoWrap;

            textbox.FontSize = 14;
            tabItem.FontSize = 14;

            tabItem.Focus();
        }
        //新規タブ作成ボタンを押したとき
        private void bnInsertTabControl_Click(object sender, RoutedEventArgs e)
        {
            //タブを増やす
            insertFile();
        }
        //タブの閉じるボタンを押したとき
        public void DeleteTabExecuted()
        {
            //タブコントロールにタブアイテムが存在するとき
            if (tabControl1.Items.Count > 0)
            {
                //現在選択しているタブアイテムを削除
                tabControl1.Items.RemoveAt(tabControl1.SelectedIndex);
            }
        }

    }
}
