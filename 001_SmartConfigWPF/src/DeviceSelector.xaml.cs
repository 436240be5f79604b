using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SmartConfig_WPF;

/// <summary>
/// Interaction logic for DeviceSelector.xaml
/// </summary>
public partial class DeviceSelector : Window
{
    public DeviceSelector()
    {
        InitializeComponent();
        InitializeWindow();
    }
    /// <summary>
    /// Items are added without clearing, so callers must empty both list boxes first.
    /// </summary>
    private void InitializeWindow()
    {
        foreach (string alias in Program.Alias)
        {
            lbAlias.Items.Add(alias);
        }
        foreach (string token in Program.Token)
        {
            lbToken.Items.Add(token);
        }
    }

    private void btnCancle_Click(object sender, RoutedEventArgs e)
    {
        Program.selectedDevices = -1; ;
        this.Close();
    }

    /// <summary>
    /// With nothing selected the index is -1, and every entry is written back.
    /// </summary>
    private void btnRemove_Click(object sender, RoutedEventArgs e)
    {
        int index = lbAlias.SelectedIndex;
        // The file is deleted because rows are appended. Removing the only entry leaves no file
        // until RequestToken creates an empty one.
        File.Delete(Program.filePath);

        for (int i = 0, count = Program.Alias.Count; i < count; i++)
        {
            if (index != i)
            {
                File.AppendAllText(Program.filePath, Program.Alias[i] + "," + Program.Token[i] + "\n");
            }
        }

        // RequestToken appends, so the lists are emptied first to avoid duplicates.
        Program.Alias.Clear();
        Program.Token.Clear();
        lbAlias.Items.Clear();
        lbToken.Items.Clear();

        Program.RequestToken();
        InitializeWindow();
    }

    private void btnSelect_Click(object sender, RoutedEventArgs e)
    {
        Program.selectedDevices = lbAlias.SelectedIndex;
        this.Close();
    }

    private void svAlias_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // Mirrors the alias offset so both columns scroll together.
        svToken.ScrollToVerticalOffset(Double.Parse(svAlias.VerticalOffset.ToString()));
    }

    private void lbAlias_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        Program.selectedDevices = lbAlias.SelectedIndex;
        this.Close();
    }
}
