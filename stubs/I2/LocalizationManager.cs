// Stand-in for I2 Localization's LocalizationManager (namespace I2.Loc), which is not among the sources: the
// game's term table is a plain CSV shipped next to the program (I2Languages.csv: a header
// "Key,English,<other languages>", then one "term,text,..." line a term, split at every comma).
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static string[] languages;
        private static Dictionary<string, string[]> terms;

        /// <summary>
        /// The language's name as the table's header writes it ("English", "Chinese", ...).
        /// </summary>
        public static string CurrentLanguage { get; set; } = "English";

        /// <summary>
        /// The term's text in the current language, or in English where that has none; null for a term
        /// the table lacks.
        /// </summary>
        public static string GetTranslation(string Term)
        {
            Load();
            if (!terms.TryGetValue(Term, out string[] texts))
            {
                return null;
            }

            string text = TextIn(texts, CurrentLanguage);
            return string.IsNullOrEmpty(text) ? TextIn(texts, "English") : text;
        }

        private static string TextIn(string[] texts, string language)
        {
            int column = Array.IndexOf(languages, language);
            return column > 0 && column < texts.Length ? texts[column] : null;
        }

        private static void Load()
        {
            if (terms != null)
            {
                return;
            }

            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv"));
            languages = lines[0].Split(',');
            terms = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length > 0)
                {
                    string[] texts = lines[i].Split(',');
                    terms[texts[0]] = texts;
                }
            }
        }
    }
}
