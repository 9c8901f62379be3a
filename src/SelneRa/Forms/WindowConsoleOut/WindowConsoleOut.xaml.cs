/*
 * Window that shows captured console output. On construction it subscribes to the Changed event of
 * MyDebug.ConsoleCapturer.textWriter and copies that writer's whole text into the text box, doing
 * so again on every change; the subscription is removed when the window closes. ConsoleWriter is a
 * TextWriter that forwards WriteLine calls to AddConsoleMessage on the UI thread, and
 * AddConsoleMessage keeps a rolling list of at most 500 lines. Pressing Escape closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace SelneRa.Forms.WindowConsoleOut
{

    public class ConsoleWriter : System.IO.TextWriter
    {
        private readonly WindowConsoleOut _window;

        public ConsoleWriter(WindowConsoleOut window)
        {
            _window = window;
        }

        public override void WriteLine(string value)
        {
            // Invoke is synchronous, so the writing thread waits until the UI thread has added the
            // message.
            _window.Dispatcher.Invoke(() => _window.AddConsoleMessage(value));
        }

        public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
    }

    public partial class WindowConsoleOut : Window
    {
        #region Поля и инициализация ___________________________________________________________________
        /// <summary>
        /// Rolling buffer: once it holds MaxMessages lines, each new line pushes out the oldest.
        /// </summary>
        private List<string> _consoleMessages = new List<string>(); // Очередь для хранения сообщений
        private const int MaxMessages = 500; // Максимальное количество сообщений для хранения

        public WindowConsoleOut()
        {
            InitializeComponent();
            System.Console.WriteLine("Welcome to the Console Output Viewer!");

            MyDebug.ConsoleCapturer.textWriter.Changed += TextWriter_Changed;

            TextWriter_Changed();
        }

        private void TextWriter_Changed()
        {
            // Replaces the whole text on every change rather than appending to it.
            ConsoleTextBox.Text = MyDebug.ConsoleCapturer.textWriter.GetText();
        }



        /// <summary>
        /// Добавляет новое сообщение в очередь и обновляет отображение
        /// </summary>
        /// <param name="message">Сообщение для добавления.</param>
        public void AddConsoleMessage(string message)
        {
            // Ограничиваем количество сообщений
            if (_consoleMessages.Count >= MaxMessages)
            {
                _consoleMessages.RemoveAt(0); // Удаляем самое старое сообщение
            }

            _consoleMessages.Add(message);

            // Обновляем TextBox
            ConsoleTextBox.Text = string.Join(Environment.NewLine, _consoleMessages);

            // Прокручиваем TextBox к концу
            ConsoleTextBox.ScrollToEnd();
        }

        #endregion ______________________________________________________

        #region из формы ________________________________________________________________________________
        private void Window_Closed(object sender, EventArgs e)
        {
            // Unsubscribing ensures the capturer no longer calls into a window that has been
            // closed.
            MyDebug.ConsoleCapturer.textWriter.Changed -= TextWriter_Changed;
        }

        #endregion ______________________________________________________

        #region из модуля _______________________________________________________________________________
        private void Grid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        #endregion ______________________________________________________
    }
}
