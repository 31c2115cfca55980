/*
 * Loads translation tables from Resources on first use, one per language and table name. Each
 * table is parsed into a key-to-text map and cached by its path. A missing table is cached as
 * null, so its load is not retried. GetTranslation returns null for a missing table, a null key or
 * an unknown key, which callers treat as "leave the text as it is". isLocalized_parent_dashboard
 * checks whether the parent language has its table.
 */
using System.Collections.Generic;
using CYDAVIK.Core.V1.Utils;
using UnityEngine;

namespace Core.Localization.LinguaFranca.Runtime
{
    /// <summary>
    /// Reads the tables Resources/Localization/language/table, one "key TAB text" a line, each
    /// once.
    /// </summary>
    public class TranslationManager
    {
        private const string PARENT_DASHBOARD_TABLE = "Parent Dashboard";

        private static readonly TranslationManager s_instance = new TranslationManager();

        private readonly Dictionary<string, Dictionary<string, string>> m_tables = new Dictionary<string, Dictionary<string, string>>();

        public static TranslationManager instance
        {
            get { return s_instance; }
        }

        public bool isLocalized_parent_dashboard
        {
            get { return GetTable(MarketAndLanguage.GetParentLanguage(), PARENT_DASHBOARD_TABLE) != null; }
        }

        /// <summary>
        /// The table's text for the key, or null.
        /// </summary>
        public string GetTranslation(Language language, string table, string key)
        {
            Dictionary<string, string> entries = GetTable(language, table);
            string text;
            // The null check on key comes first, because Dictionary.TryGetValue throws on a null
            // key.
            return entries != null && key != null && entries.TryGetValue(key, out text) ? text : null;
        }

        private Dictionary<string, string> GetTable(Language language, string table)
        {
            // For example, zh_CN and "Parent Dashboard" give "Localization/zh_CN/Parent
            // Dashboard".
            string path = "Localization/" + language + "/" + table;
            Dictionary<string, string> entries;
            if (!m_tables.TryGetValue(path, out entries))
            {
                TextAsset asset = Resources.Load(path) as TextAsset;
                if (asset != null)
                {
                    entries = new Dictionary<string, string>();
                    foreach (string line in asset.text.Split('\n'))
                    {
                        // TrimEnd removes the carriage return from CRLF lines. A line with no tab,
                        // or with two or more tabs, such as "a\tb\tc", is dropped. A later
                        // duplicate key overwrites an earlier one.
                        string[] parts = line.TrimEnd('\r').Split('\t');
                        if (parts.Length == 2)
                            entries[parts[0]] = parts[1];
                    }
                }
                // A null result is stored too, so a table that is not found is never looked for
                // again.
                m_tables[path] = entries;
            }
            return entries;
        }
    }
}
