/*
 * View model behind the server address settings. It exposes the typed address, a status text and
 * two commands. Save is enabled only while TextBoxAddress differs from the stored ServerAddress,
 * and that check runs again whenever the text changes, the setting changes or a save completes.
 * Test runs an asynchronous test request and stays disabled while a test is in progress. Dispose
 * removes the subscription to the settings change event, and RelayCommand wraps the delegates as
 * ICommand.
 */
using SelneRa.MyGrpc;
using SelneRa.LongStorage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelneRa.Forms.WindowSettings
{


    public class ServerAddressViewModel : INotifyPropertyChanged, IDisposable
    {

        private bool disposedValue;

        private string _textBoxAddress;

        public ServerAddressViewModel()
        {
            LastAddresses = new List<string>
            {
                "http://127.0.0.1:5002",
                "http://10.9.82.136:5002"
            };

            SaveCommand = new RelayCommand(SaveServerAddress, CanSave);
            // The async lambda is passed as a plain Action, so nothing awaits it;
            // TestConnectionAsync catches its own exceptions, so none escape this call.
            TestConnectionCommand = new RelayCommand(async () => await TestConnectionAsync(), () => !_isTesting);

            // This subscription is removed in Dispose.
            MySettings.appSettings.ServerAddress_change += AppSettings_ServerAddress_change;
        }

        private void AppSettings_ServerAddress_change()
        {
            (SaveCommand as RelayCommand)?.RaiseCanExecuteChanged();
        }

        public List<string> LastAddresses { get; }


        private bool _isTesting = false;
        private string _connectionStatus = "Ожидание действий...";
        public string ConnectionStatus
        {
            get => _connectionStatus;
            set { _connectionStatus = value; OnPropertyChanged(); }
        }

        public ICommand SaveCommand { get; }


        public ICommand TestConnectionCommand { get; }

        private void SaveServerAddress()
        {
            // Reports the address currently held in settings, then re-evaluates CanSave.
            ConnectionStatus = "Сохранено «" + MySettings.appSettings.ServerAddress + "»!";
            (SaveCommand as RelayCommand)?.RaiseCanExecuteChanged();
        }

        public string TextBoxAddress
        {
            get => _textBoxAddress;
            set
            {
                // The equality guard means that assigning an unchanged value raises neither
                // PropertyChanged nor CanExecuteChanged.
                if (_textBoxAddress != value)
                {
                    _textBoxAddress = value;
                    OnPropertyChanged();
                    (SaveCommand as RelayCommand)?.RaiseCanExecuteChanged(); // Обновляем состояние команды
                }
            }
        }

        private bool CanSave()
        {
            // Equal strings disable Save; a null TextBoxAddress against a non-null stored address
            // counts as different, so Save stays enabled.
            return MySettings.appSettings.ServerAddress != this.TextBoxAddress;
        }


        private async Task TestConnectionAsync()
        {
            // The flag is set and CanExecuteChanged is raised before the first await, so the test
            // button is disabled before the request starts.
            _isTesting = true;
            (TestConnectionCommand as RelayCommand)?.RaiseCanExecuteChanged();
            ConnectionStatus = "Тестируется подключение...";

            try
            {
                var testRequest = new Caldetor.TestRequest();

                testRequest.UserName = "userName";

                var testResponse = await MyGrpc.GrpcOverJson.TestFunc_Json(testRequest);

                // The response is serialized to JSON to show its contents in the status line.
                ConnectionStatus = $"Подключение успешно к «{MySettings.appSettings.ServerAddress}», «{JsonSerializer.Serialize(testResponse)}»!";
            }
            catch (Exception ex)
            {
                ConnectionStatus = $"Ошибка проверки подключения: {ex.Message}";
            }
            finally
            {
                // Running this in finally re-enables the test button after a success and after a
                // failure.
                _isTesting = false;
                (TestConnectionCommand as RelayCommand)?.RaiseCanExecuteChanged();
            }
        }


        // Реализация INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so setters can call this
        /// without arguments.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposedValue flag makes a second Dispose call do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    MySettings.appSettings.ServerAddress_change -= AppSettings_ServerAddress_change;
                }


                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки в методе "Dispose(bool disposing)".
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// With no predicate given, the command can always execute.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;
        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        public void Execute(object parameter) => _execute();

        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// CanExecuteChanged is raised only when this method is called, so the view model must call
        /// it after any change that affects CanExecute.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

}
