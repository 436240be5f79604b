using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for _901_Admin.xaml
    /// </summary>
    public partial class _901_Admin : Window
    {
        public _901_Admin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK and Enter both store the password and close. Closing any other way leaves
        /// Program.Password unchanged.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Program.Password = this.input.Password;
            this.Close();
        }

        private void input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Program.Password = this.input.Password;
                this.Close();
            }
        }
    }
}
