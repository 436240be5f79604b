/*
 * Lets the user browse, add, rename, remove and pick device entries held in the Program class's
 * parallel lists. Entries are copied into a local list bound to the grid. Each change re-sorts
 * that list in place, and SaveDevices then writes it to Program.filePath as one comma-separated
 * line per device and rebuilds the Program lists in the same order. Because of that shared order,
 * a double-clicked row's index in the local list is stored in Program.selectedDevices as the pick,
 * and -1 means no pick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SmartConfig_WPF;

public partial class DeviceSelector : Window
{
    /// <summary>
    /// Bound directly as the grid's ItemsSource, so it is reordered in place rather than replaced;
    /// a plain List raises no change notifications, which is why changes are followed by
    /// Items.Refresh.
    /// </summary>
    private readonly List<DeviceEntry> devices = new();
    private ListSortDirection currentSortDirection = ListSortDirection.Ascending;
    private string currentSortColumn = "Alias";

    public DeviceSelector()
    {
        InitializeComponent();

        // Reset first so that closing the window any way other than by double-click reports no
        // selection.
        Program.selectedDevices = -1;

        LoadDevices();
        dgDevices.ItemsSource = devices;
        SortDevices();
        UpdateSortIndicators();
        // Saving right after loading writes the cleaned list back: entries beyond the shortest of
        // the four required lists are dropped, and missing servers are filled with the default.
        SaveDevices();
    }

    private void LoadDevices()
    {
        devices.Clear();

        // The lists are parallel by index, and only indexes present in all four required lists
        // form a device; for example, counts of 3, 3, 2 and 3 give two devices.
        int deviceCount = Math.Min(
            Program.MqttAlias.Count,
            Math.Min(
                Program.MqttToken.Count,
                Math.Min(Program.MqttUserName.Count, Program.MqttPassword.Count)));

        for (int i = 0; i < deviceCount; i++)
        {
            string server = i < Program.MqttServer.Count && !string.IsNullOrWhiteSpace(Program.MqttServer[i])
                ? Program.MqttServer[i]
                : "mqtt.devicehub.example";

            devices.Add(new DeviceEntry
            {
                Alias = Program.MqttAlias[i],
                DeviceId = Program.MqttToken[i],
                UserName = Program.MqttUserName[i],
                Password = Program.MqttPassword[i],
                Server = server
            });
        }
    }

    private void SortDevices()
    {
        Func<DeviceEntry, string> selector = currentSortColumn switch
        {
            "DeviceId" => device => device.DeviceId,
            "UserName" => device => device.UserName,
            "Password" => device => device.Password,
            "Server" => device => device.Server,
            _ => device => device.Alias
        };

        // OrderBy is stable, so entries whose keys are equal when case is ignored keep their
        // previous relative order.
        var sortedDevices = currentSortDirection == ListSortDirection.Ascending
            ? devices.OrderBy(selector, StringComparer.CurrentCultureIgnoreCase).ToList()
            : devices.OrderByDescending(selector, StringComparer.CurrentCultureIgnoreCase).ToList();

        devices.Clear();
        devices.AddRange(sortedDevices);
        if (dgDevices.ItemsSource != null)
        {
            dgDevices.Items.Refresh();
        }
    }

    private void UpdateSortIndicators()
    {
        foreach (DataGridColumn column in dgDevices.Columns)
        {
            // The grid's own sorting is suppressed, so the header arrows are set here; only the
            // current sort column shows one.
            column.SortDirection = column.SortMemberPath == currentSortColumn
                ? currentSortDirection
                : null;
        }
    }

    private bool SaveDevices()
    {
        try
        {
            // Values are joined without quoting, which is why added and renamed values are checked
            // with IsValidFileValue.
            string[] deviceLines = devices
                .Select(device => string.Join(",", new[] { device.Alias, device.DeviceId, device.UserName, device.Password, device.Server }))
                .ToArray();

            // The file is written before the lists are touched, so if writing throws, the Program
            // lists keep their previous contents.
            File.WriteAllLines(Program.filePath, deviceLines);

            Program.MqttAlias.Clear();
            Program.MqttToken.Clear();
            Program.MqttUserName.Clear();
            Program.MqttPassword.Clear();
            Program.MqttServer.Clear();

            foreach (DeviceEntry device in devices)
            {
                Program.MqttAlias.Add(device.Alias);
                Program.MqttToken.Add(device.DeviceId);
                Program.MqttUserName.Add(device.UserName);
                Program.MqttPassword.Add(device.Password);
                Program.MqttServer.Add(device.Server);
            }

            return true;
        }
        catch (Exception exception)
        {
            MessageBox.Show("Could not save the device list:\n\n" + exception.Message, "Save error",
                MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }
    }

    private void dgDevices_Sorting(object sender, DataGridSortingEventArgs e)
    {
        // Handled stops the DataGrid's built-in sort, which would only reorder its view; sorting
        // the list itself keeps the saved file order, and the index used for selection, equal to
        // what is shown.
        e.Handled = true;
        var selectedDevice = dgDevices.SelectedItem as DeviceEntry;

        string sortMemberPath = e.Column.SortMemberPath;
        if (string.IsNullOrWhiteSpace(sortMemberPath)) return;

        // Clicking the current column again flips the direction, and a new column starts
        // ascending; clicking Alias, then Alias, then Server gives alias ascending, alias
        // descending, then server ascending.
        if (currentSortColumn == sortMemberPath)
        {
            currentSortDirection = currentSortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
        }
        else
        {
            currentSortColumn = sortMemberPath;
            currentSortDirection = ListSortDirection.Ascending;
        }

        SortDevices();
        UpdateSortIndicators();
        SaveDevices();

        if (selectedDevice != null)
        {
            dgDevices.SelectedItem = selectedDevice;
            dgDevices.ScrollIntoView(selectedDevice);
        }
    }

    private void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        // All fields except the password are trimmed, so spaces around a password are kept.
        string alias = tbAlias.Text.Trim();
        string deviceId = tbToken.Text.Trim();
        string userName = tbUserName.Text.Trim();
        string password = tbPassword.Text;
        string server = string.IsNullOrWhiteSpace(tbServer.Text)
            ? "mqtt.devicehub.example"
            : tbServer.Text.Trim();

        if (string.IsNullOrWhiteSpace(alias))
        {
            MessageBox.Show("Please enter an alias.", "Missing alias", MessageBoxButton.OK,
                MessageBoxImage.Warning);
            tbAlias.Focus();
            return;
        }

        if (string.IsNullOrWhiteSpace(deviceId))
        {
            MessageBox.Show("Please enter a device ID.", "Missing device ID", MessageBoxButton.OK,
                MessageBoxImage.Warning);
            tbToken.Focus();
            return;
        }

        // Username and password may be empty, but like the other fields they must not break the
        // comma-separated file format.
        if (!IsValidFileValue(alias) || !IsValidFileValue(deviceId) || !IsValidFileValue(userName) ||
            !IsValidFileValue(password) || !IsValidFileValue(server))
        {
            MessageBox.Show("Device values cannot contain commas or line breaks.",
                "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        DeviceEntry newDevice = new()
        {
            Alias = alias,
            DeviceId = deviceId,
            UserName = userName,
            Password = password,
            Server = server
        };

        devices.Add(newDevice);
        SortDevices();

        if (!SaveDevices())
        {
            return;
        }

        dgDevices.SelectedItem = newDevice;
        dgDevices.ScrollIntoView(newDevice);
        tbAlias.Clear();
        tbToken.Clear();
        tbUserName.Clear();
        tbPassword.Clear();
        tbServer.Clear();
        tbAlias.Focus();
    }

    private void btnEditAlias_Click(object sender, RoutedEventArgs e)
    {
        var selectedDevice = dgDevices.SelectedItem as DeviceEntry;
        if (selectedDevice == null)
        {
            MessageBox.Show("Please select a device first.", "No device selected", MessageBoxButton.OK,
                MessageBoxImage.Information);
            return;
        }

        // First throws if the grid has no column whose SortMemberPath is Alias.
        DataGridColumn aliasColumn = dgDevices.Columns.First(column => column.SortMemberPath == "Alias");
        // Setting CurrentCell before BeginEdit makes the selected row's alias cell the one that
        // enters edit mode.
        dgDevices.CurrentCell = new DataGridCellInfo(selectedDevice, aliasColumn);
        dgDevices.Focus();
        dgDevices.BeginEdit();
    }

    private void dgDevices_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        if (e.EditAction != DataGridEditAction.Commit)
        {
            return;
        }

        if (e.Column.SortMemberPath != "Alias")
        {
            return;
        }

        if (e.Row.Item is not DeviceEntry editedDevice || e.EditingElement is not TextBox aliasTextBox)
        {
            return;
        }

        string updatedAlias = aliasTextBox.Text.Trim();
        if (string.IsNullOrWhiteSpace(updatedAlias))
        {
            // Cancel keeps the cell in edit mode so the user can correct the value.
            e.Cancel = true;
            MessageBox.Show("The alias cannot be empty.", "Invalid alias", MessageBoxButton.OK,
                MessageBoxImage.Warning);
            return;
        }

        if (!IsValidFileValue(updatedAlias))
        {
            e.Cancel = true;
            MessageBox.Show("The alias cannot contain commas or line breaks.", "Invalid alias", MessageBoxButton.OK,
                MessageBoxImage.Warning);
            return;
        }

        // Deferred to Background priority so it runs after the grid finishes committing the edit,
        // because Items.Refresh is not allowed while an edit transaction is still open; assigning
        // the trimmed alias here also replaces whatever value the binding committed.
        Dispatcher.BeginInvoke(new Action(() =>
        {
            editedDevice.Alias = updatedAlias;
            SortDevices();
            SaveDevices();
            dgDevices.SelectedItem = editedDevice;
            dgDevices.ScrollIntoView(editedDevice);
        }), System.Windows.Threading.DispatcherPriority.Background);
    }

    private void btnRemove_Click(object sender, RoutedEventArgs e)
    {
        var selectedDevice = dgDevices.SelectedItem as DeviceEntry;
        if (selectedDevice == null)
        {
            MessageBox.Show("Please select a device first.", "No device selected", MessageBoxButton.OK,
                MessageBoxImage.Information);
            return;
        }

        // Removal happens at once, with no confirmation, and is saved immediately.
        devices.Remove(selectedDevice);
        dgDevices.Items.Refresh();
        SaveDevices();
    }

    private void dgDevices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Double-clicks inside a TextBox, such as an alias cell being edited, are ignored so that
        // selecting text does not close the window.
        if (e.OriginalSource is not DependencyObject source || IsInsideTextBox(source))
        {
            return;
        }

        // Finds the row under the click; double-clicks on headers or empty grid space give no row
        // and do nothing.
        if (ItemsControl.ContainerFromElement(dgDevices, source) is not DataGridRow row)
        {
            return;
        }

        if (row.Item is not DeviceEntry selectedDevice)
        {
            return;
        }

        // After each successful save, the local list and the Program lists share the same order,
        // so this index points at the same device in both.
        Program.selectedDevices = devices.IndexOf(selectedDevice);
        Close();
    }

    private static bool IsInsideTextBox(DependencyObject element)
    {
        while (element != null)
        {
            if (element is TextBox)
            {
                return true;
            }

            element = System.Windows.Media.VisualTreeHelper.GetParent(element);
        }

        return false;
    }

    private static bool IsValidFileValue(string value)
    {
        // Null is rejected; a comma would split a value into extra fields, and CR or LF would
        // start a new line in the device file.
        return value != null && value.IndexOf(',') < 0 && value.IndexOf('\r') < 0 && value.IndexOf('\n') < 0;
    }

    private void btnCancle_Click(object sender, RoutedEventArgs e)
    {
        Program.selectedDevices = -1;
        Close();
    }

    /// <summary>
    /// Plain properties without change notification, so the grid only shows changes after
    /// Items.Refresh.
    /// </summary>
    public class DeviceEntry
    {
        public string Alias { get; set; }
        public string DeviceId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
    }
}
