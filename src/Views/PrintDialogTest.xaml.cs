/*
 * A window built from a PrintSetting; it passes itself to its view model, which closes it.
 */
using MyNote.Data;
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views;

/// <summary>
/// PrintDialogTest.xaml の相互作用ロジック
/// </summary>
public partial class PrintDialogTest : Window {
    internal PrintDialogTest(PrintSetting setting) {
        InitializeComponent();
        DataContext = new PrintDialogViewModel(this, setting);
    }
}
