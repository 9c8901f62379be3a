/*
 * Lets the user view and change the shared server address, keeping the text box and combo box
 * showing its current value. The constructor subscribes to the settings' change event, Loaded
 * fills both controls once, and Closed unsubscribes. A new address is written from a combo
 * selection or from Save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SelneRa.LongStorage;

namespace SelneRa.Forms.WindowSettings;

/// <summary>
/// Логика взаимодействия для ServerAddressWindow.xaml
/// </summary>
public partial class ServerAddressWindow : Window
{
    private bool disposedValue;

    public ServerAddressWindow()
    {
        InitializeComponent();
        DataContext = new ServerAddressViewModel();
        // The static settings object holds this handler until Window_Closed removes it.
        MySettings.appSettings.ServerAddress_change += this.AppSettings_ServerAddress_change;
    }

    private void AppSettings_ServerAddress_change()
    {
        textBoxAddress.Text = MySettings.appSettings.ServerAddress;
        comboBoxAddresses.Text = MySettings.appSettings.ServerAddress;
    }

    private void OpenSettingsWindow_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        OpenServerAddressWindow();
    }

    public void OpenServerAddressWindow()
    {
        // Opens another modal instance of this same window; ShowDialog blocks until it closes.
        ServerAddressWindow window = new();
        window.ShowDialog();
    }

    private void comboBoxAddresses_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Deselection alone leaves AddedItems empty, so nothing is written.
        if (e.AddedItems.Count < 1)
            return;
        var address = (string)e.AddedItems[0];
        if (address == null)
            return;
        MySettings.appSettings.ServerAddress = address;
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        MySettings.appSettings.ServerAddress_change -= this.AppSettings_ServerAddress_change;
    }

    private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // The handler only runs on later changes, so it is called here to fill the controls
        // initially.
        AppSettings_ServerAddress_change();
    }

    private void buttonTestConnection_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        ((ServerAddressViewModel)DataContext).TestConnectionCommand.Execute(null);
    }

    private void buttonSave_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        MySettings.appSettings.ServerAddress = textBoxAddress.Text;
    }
}
