/*
 * Replaces every application-level resource, including all merged dictionaries, with the one
 * dictionary loaded from the given URI.
 */
using System;
using System.Windows;

namespace SmartConfig_WPF;

internal class AppTheme
{
    public static void ChangeTheme(Uri themeUri)
    {
        ResourceDictionary d = new ResourceDictionary { Source = themeUri };
        Application.Current.Resources.Clear();
        Application.Current.Resources.MergedDictionaries.Clear();
        Application.Current.Resources.MergedDictionaries.Add(d);
    }
}
