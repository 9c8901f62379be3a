using System;
using System.IO;
using System.Text;

namespace SelneRa.MyDebug
{
    /// <summary>
    /// While started, everything written to Console is kept in textWriter for the console window.
    /// </summary>
    public static class ConsoleCapturer
    {
        public static readonly CapturedText textWriter = new CapturedText();
        private static TextWriter originalOut;

        public static void Start()
        {
            originalOut = Console.Out;
            Console.SetOut(textWriter);
        }

        public static void Stop()
        {
            Console.SetOut(originalOut);
        }
    }

    /// <summary>
    /// Keeps all text written to it; Changed fires after each write.
    /// </summary>
    public class CapturedText : TextWriter
    {
        private readonly StringBuilder text = new StringBuilder();

        public event Action Changed;

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            Write(value.ToString());
        }

        public override void Write(char[] buffer, int index, int count)
        {
            Write(new string(buffer, index, count));
        }

        public override void Write(string value)
        {
            lock (text)
                text.Append(value);
            Changed?.Invoke();
        }

        public string GetText()
        {
            lock (text)
                return text.ToString();
        }
    }
}
