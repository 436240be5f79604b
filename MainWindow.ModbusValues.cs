/*
 * Shows Modbus readings in a panel of GroupBoxes, one box per value. UpdateModbusValues grows the
 * box list only when more values arrive than boxes exist, then relabels every box from
 * modbusDataHeaders, and finally fills each box with its value. EnsureModbusDataBoxes adds or
 * removes boxes at the end, keeping modbusDataBoxes and the panel's children in step.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SmartConfig_WPF;

public partial class MainWindow : Window
{

    private void UpdateModbusValues(string[] values)
    {
        // A shorter array never removes boxes; the extra boxes are just blanked by the loop below.
        if (values.Length > modbusDataBoxes.Count)
        {
            EnsureModbusDataBoxes(values.Length);

            for (int i = 0; i < modbusDataBoxes.Count; i++)
            {
                // Example: with two headers and four values, boxes 3 and 4 are labelled "Value 3"
                // and "Value 4".
                modbusDataBoxes[i].Header = i < modbusDataHeaders.Length
                    ? modbusDataHeaders[i]
                    : $"Value {i + 1}";
            }
        }

        for (int i = 0; i < modbusDataBoxes.Count; i++)
            modbusDataBoxes[i].Content = i < values.Length ? values[i] : "";
    }

    private void EnsureModbusDataBoxes(int requiredCount)
    {
        // A negative count is treated as zero, which removes every box.
        if (requiredCount < 0)
            requiredCount = 0;

        while (modbusDataBoxes.Count < requiredCount)
        {
            int index = modbusDataBoxes.Count;
            GroupBox groupBox = new()
            {
                Name = $"gbModbusData{index + 1}",
                Header = $"Value {index + 1}",
                Content = "",
                MinHeight = ModbusDataBoxMinimumHeight,
                Cursor = Cursors.Hand
            };
            groupBox.SetResourceReference(StyleProperty, "gbData");

            if (ugLiveData.TryFindResource("CenteredDataGroupBoxTemplate") is ControlTemplate template)
                groupBox.Template = template;

            groupBox.PreviewMouseLeftButtonDown += GroupBox_PreviewMouseLeftButtonDown;
            modbusDataBoxes.Add(groupBox);
            ugModbusLiveData.Children.Add(groupBox);
        }

        while (modbusDataBoxes.Count > requiredCount)
        {
            int lastIndex = modbusDataBoxes.Count - 1;
            GroupBox groupBox = modbusDataBoxes[lastIndex];
            // The handler is detached so the removed box keeps no reference to this window's click
            // handler.
            groupBox.PreviewMouseLeftButtonDown -= GroupBox_PreviewMouseLeftButtonDown;
            ugModbusLiveData.Children.Remove(groupBox);
            modbusDataBoxes.RemoveAt(lastIndex);
        }
    }
}
