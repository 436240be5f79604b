/*
 * Dialog that stores the typed password in Program.Password and closes, either on the button or on
 * Enter in the box; both paths store the same value.
 */
using System.Windows;

namespace SmartConfig_WPF
{
    //Admin Window Controls
    public partial class _901_Admin : Window
    {
        public _901_Admin()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Program.Password = input.Password;
            this.Close();
        }

        private void input_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                Program.Password = input.Password;
                this.Close();
            }
        }
    }
}
