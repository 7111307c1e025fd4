using System.Windows;

namespace TabControl_CloseButton {
	/// <summary>
	/// App.xaml の相互作用ロジック
	/// </summary>
	public partial class App : Application {
	}
}
