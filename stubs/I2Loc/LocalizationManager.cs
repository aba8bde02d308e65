// Stands in for the localization library (I2 Localization): the term table and the current language.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Reads Localization.csv (header "Term,en,fr", then one row per term) from the output folder
    /// on first use and answers translations in the current language.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly List<Localize> m_activeLocalizers = new List<Localize>();
        private static List<string> m_languages;
        private static Dictionary<string, string[]> m_terms;
        private static int m_languageIndex;

        /// <summary>
        /// Setting a code the table holds switches to it and re-localizes every enabled Localize;
        /// an empty or unknown code keeps the current language.
        /// </summary>
        public static string CurrentLanguageCode
        {
            get
            {
                EnsureLoaded();
                return m_languages.Count > 0 ? m_languages[m_languageIndex] : "";
            }
            set
            {
                EnsureLoaded();
                int index = string.IsNullOrEmpty(value) ? -1 : m_languages.IndexOf(value);
                if (index < 0)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Debug.LogWarning($"Localization: unknown language '{value}', keeping '{CurrentLanguageCode}'");
                    }
                    return;
                }
                if (index != m_languageIndex)
                {
                    m_languageIndex = index;
                    foreach (Localize localize in m_activeLocalizers.ToArray())
                    {
                        localize.OnLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// The culture of the current code.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return CultureInfo.GetCultureInfo(CurrentLanguageCode); }
        }

        /// <summary>
        /// The current language's text for term; null for a null or unknown term or an empty cell.
        /// </summary>
        public static string GetTranslation(string term)
        {
            EnsureLoaded();
            if (term == null || !m_terms.TryGetValue(term, out string[] texts) || m_languageIndex >= texts.Length)
            {
                return null;
            }
            return texts[m_languageIndex].Length > 0 ? texts[m_languageIndex] : null;
        }

        /// <summary>
        /// For the engine host between tests: back to the first language, no Localize registered.
        /// </summary>
        internal static void Reset()
        {
            m_languageIndex = 0;
            m_activeLocalizers.Clear();
        }

        internal static void Register(Localize localize, bool enabled)
        {
            m_activeLocalizers.Remove(localize);
            if (enabled)
            {
                m_activeLocalizers.Add(localize);
            }
        }

        private static void EnsureLoaded()
        {
            if (m_terms != null)
            {
                return;
            }
            List<string> languages = null;
            var terms = new Dictionary<string, string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Localization.csv");
            string[] lines = File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0];
            if (lines.Length == 0)
            {
                Debug.LogError("Localization: no table at " + path);
            }
            foreach (string line in lines)
            {
                List<string> fields = SplitCsvLine(line);
                if (fields[0].Trim().Length == 0)
                {
                    continue;
                }
                if (languages == null)
                {
                    fields.RemoveAt(0);
                    languages = fields.ConvertAll(code => code.Trim());
                    continue;
                }
                terms[fields[0].Trim()] = fields.GetRange(1, fields.Count - 1).ToArray();
            }
            m_languages = languages ?? new List<string>();
            m_languageIndex = 0;
            m_terms = terms;
        }

        /// <summary>
        /// Splits one CSV line; a double-quoted field may hold commas and doubled quotes ("").
        /// </summary>
        private static List<string> SplitCsvLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(line[i]);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
