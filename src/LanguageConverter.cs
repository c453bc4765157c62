/*
 * Loads numbered UI texts from English.txt in the application's Customize\Language folder when
 * constructed, then looks them up by number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelraTro
{
    public class LanguageConverter
    {
        private Dictionary<int, string> _texts = new Dictionary<int, string>();

        public LanguageConverter()
        {
            string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Customize", "Language", "English.txt");
            // File.ReadAllLines throws if the file is missing, so construction fails.
            foreach (string line in File.ReadAllLines(filepath, Encoding.UTF8))
            {
                int nPos = line.IndexOf('=');
                int index;
                // A line such as "12=Open" stores "Open" under key 12. Lines without '=', lines
                // starting with '=' and lines with a non-numeric key are skipped, and a later
                // duplicate key overwrites the earlier one.
                if (nPos > 0 && int.TryParse(line.Substring(0, nPos), out index))
                    _texts[index] = line.Substring(nPos + 1);
            }
        }

        public string Convert(int index)
        {
            string text;
            // An unknown number yields an empty string instead of throwing.
            return _texts.TryGetValue(index, out text) ? text : "";
        }
    }

    namespace Helper
    {
        public class LanguageConvertor
        {
            public enum LanguageDictionaryList
            {
                CODE1_ERROR_TIP_1 = 6,
                CODE1_ERROR_TIP_2 = 7,
                CODE1_ERROR_SCREEN_SHOT_NAME = 47,
            }
        }
    }
}
