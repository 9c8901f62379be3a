using System;
using System.IO;
using System.Text.Json;

namespace SelneRa.LongStorage
{
    /// <summary>
    /// The add-in's settings, kept as JSON in the user's application data folder. They are loaded
    /// once and written on each change.
    /// </summary>
    public static class MySettings
    {
        public static readonly string FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SelneRa", "settings.json");

        public static AppSettings appSettings { get; } = Load();

        public static AppSettings Load()
        {
            if (!File.Exists(FilePath))
                return new AppSettings();
            return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath)) ?? new AppSettings();
        }
    }

    public class AppSettings
    {
        private string serverAddress = "http://127.0.0.1:5002";
        private bool sendOpenedDocumentsToServer;
        private bool form_checkBoxDebug;

        public event Action ServerAddress_change;

        public string ServerAddress
        {
            get => serverAddress;
            set
            {
                if (serverAddress == value)
                    return;
                serverAddress = value;
                Save();
                ServerAddress_change?.Invoke();
            }
        }

        public bool SendOpenedDocumentsToServer
        {
            get => sendOpenedDocumentsToServer;
            set { sendOpenedDocumentsToServer = value; Save(); }
        }

        public bool Form_checkBoxDebug
        {
            get => form_checkBoxDebug;
            set { form_checkBoxDebug = value; Save(); }
        }

        private void Save()
        {
            // Only the settings in use are written: a copy being read from the file is not.
            if (MySettings.appSettings != this)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(MySettings.FilePath));
            File.WriteAllText(MySettings.FilePath, JsonSerializer.Serialize(this));
        }
    }
}
