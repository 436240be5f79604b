using System;
using System.Windows;
using System.Windows.Controls;

namespace SmartConfig_WPF;

internal class AppTheme
{
    public static void ChangeTheme(Uri themeUri)
    {
        ResourceDictionary resource = new()
        {
            Source = themeUri
        };

        // Keys held directly in the application dictionary are dropped before the theme is merged
        // in.
        Application.Current.Resources.Clear();
        Application.Current.Resources.MergedDictionaries.Add(resource);
    }
}
