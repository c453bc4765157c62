/*
 * Reads key=value messages from Messages.txt once, on the class's first use. Two lookups serve
 * them by prefixing the code with "Error." or "Top.", and a missing key gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelraTro
{
    public static class MultilingualClass
    {
        /// <summary>
        /// If the file is missing, the static initializer throws, and every later use of the class
        /// then throws TypeInitializationException.
        /// </summary>
        private static readonly Dictionary<string, string> _messages = Load();

        private static Dictionary<string, string> Load()
        {
            var messages = new Dictionary<string, string>();
            string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Customize", "Language", "Messages.txt");
            foreach (string line in File.ReadAllLines(filepath, Encoding.UTF8))
            {
                int nPos = line.IndexOf('=');
                if (nPos > 0)
                    messages[line.Substring(0, nPos)] = line.Substring(nPos + 1);
            }
            return messages;
        }

        private static string Find(string key)
        {
            string text;
            return _messages.TryGetValue(key, out text) ? text : "";
        }

        public static class ErrorClass
        {
            public static string GetErrorMsg(string code)
            {
                return Find("Error." + code);
            }
        }

        public static class MultiLangClass
        {
            public static string GetTopMsg(string code)
            {
                return Find("Top." + code);
            }
        }
    }
}
