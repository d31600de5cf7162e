// Stand-in for I2 Localization (LocalizationManager): terms come from a plain language source, the CSV TextAsset
// that Resources serves as "I2Languages" (header "Key,<language>,<language>..."; "Type" and "Desc" columns are
// skipped; quoted fields as in CSV). The chosen language is kept in PlayerPrefs under "I2 Language". A term with no
// text in the current language falls back to the first language, and an unknown term to the term itself.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public const string SourcePath = "I2Languages";
        private const string LanguagePrefsKey = "I2 Language";

        private static TextAsset s_Source;
        private static readonly List<string> s_Languages = new List<string>();
        private static readonly Dictionary<string, string[]> s_Terms = new Dictionary<string, string[]>();
        private static string s_CurrentLanguage;

        internal static readonly List<Localize> ActiveLocalizers = new List<Localize>();

        public static string CurrentLanguage
        {
            get
            {
                LoadSource();
                if (s_CurrentLanguage == null)
                {
                    string saved = PlayerPrefs.GetString(LanguagePrefsKey, "");
                    s_CurrentLanguage = s_Languages.Contains(saved) ? saved : (s_Languages.Count > 0 ? s_Languages[0] : "");
                }
                return s_CurrentLanguage;
            }
            set
            {
                LoadSource();
                if (!s_Languages.Contains(value) || value == CurrentLanguage)
                {
                    return;
                }
                s_CurrentLanguage = value;
                PlayerPrefs.SetString(LanguagePrefsKey, value);
                foreach (Localize localize in ActiveLocalizers.ToArray())
                {
                    if (localize)
                    {
                        localize.OnLocalize();
                    }
                }
            }
        }

        public static string GetTranslation(string Term)
        {
            string translation;
            return TryGetTranslation(Term, out translation) ? translation : Term;
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = null;
            string[] texts;
            LoadSource();
            if (string.IsNullOrEmpty(Term) || !s_Terms.TryGetValue(Term, out texts))
            {
                return false;
            }
            int index = s_Languages.IndexOf(CurrentLanguage);
            Translation = index >= 0 && !string.IsNullOrEmpty(texts[index]) ? texts[index] : texts[0];
            return !string.IsNullOrEmpty(Translation);
        }

        // Reads the source again whenever Resources serves another asset under its path.
        private static void LoadSource()
        {
            // I2's own language source kept under this Resources name is a LanguageSource asset,
            // not a TextAsset, so here it loads as null: no language is known and every term comes
            // back as itself.
            TextAsset source = Resources.Load<TextAsset>(SourcePath);
            if (ReferenceEquals(source, s_Source))
            {
                return;
            }
            s_Source = source;
            s_Languages.Clear();
            s_Terms.Clear();
            s_CurrentLanguage = null;
            if (source == null)
            {
                return;
            }
            List<List<string>> rows = ParseCsv(source.text);
            if (rows.Count == 0)
            {
                return;
            }
            var columns = new List<int>();
            for (int c = 1; c < rows[0].Count; c++)
            {
                string header = rows[0][c].Trim();
                if (header != "Type" && header != "Desc" && header.Length > 0)
                {
                    columns.Add(c);
                    s_Languages.Add(header);
                }
            }
            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (row[0].Length == 0)
                {
                    continue;
                }
                var texts = new string[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    texts[i] = columns[i] < row.Count ? row[columns[i]] : "";
                }
                s_Terms[row[0]] = texts;
            }
        }

        private static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (ch == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(ch);
                    }
                }
                else if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == ',')
                {
                    row.Add(field.ToString());
                    field.Length = 0;
                }
                else if (ch == '\n')
                {
                    row.Add(field.ToString().TrimEnd('\r'));
                    field.Length = 0;
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    field.Append(ch);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString().TrimEnd('\r'));
                rows.Add(row);
            }
            return rows;
        }
    }
}
