/*
 * Uses reflection over every component on its GameObject to find fields marked with
 * TranslationKeyIsValueInInspector that hold a Text or TextMeshProUGUI. Each such field is stored
 * with its table, and its text at dump time becomes its key. Translating then looks up each stored
 * key through TranslationManager in the chosen language and writes the result back. The dump must
 * be made before translating, because translating only walks the stored entries. Remaking the dump
 * reads the current, possibly already translated, texts as the new keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CYDAVIK.Core.V1.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Core.Localization.LinguaFranca.Runtime
{
    /// <summary>
    /// Records the texts of the fields marked with TranslationKeyIsValueInInspector on its
    /// GameObject, their current text being their key, and replaces them with translations.
    /// </summary>
    public class TranslationKeyInInspectorDump : MonoBehaviour
    {
        /// <summary>
        /// text holds the field's Text or TextMeshProUGUI object itself, so that writes go straight
        /// to that component.
        /// </summary>
        private class Entry
        {
            public object text;
            public string table;
            public string key;
        }

        private readonly List<Entry> m_entries = new List<Entry>();

        public void MakeLocalizationKeyInInspectorDump()
        {
            // Clearing first keeps a remade dump from duplicating its entries.
            m_entries.Clear();
            foreach (Component component in GetComponents<Component>())
            {
                // Walks up the base types, because GetFields with NonPublic never returns a base
                // class's private fields. DeclaredOnly stops inherited public fields from being
                // listed twice.
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        TranslationKeyIsValueInInspectorAttribute attribute = field.GetCustomAttribute<TranslationKeyIsValueInInspectorAttribute>();
                        object text = field.GetValue(component);
                        // A null field value or a field of any other type fails the type check and
                        // is skipped.
                        if (attribute != null && (text is TextMeshProUGUI || text is Text))
                            m_entries.Add(new Entry { text = text, table = attribute.table, key = GetText(text) });
                    }
                }
            }
        }

        /// <summary>
        /// Translates into the student language, or with false into the parent language. A text with
        /// no translation stays as it is.
        /// </summary>
        public void ReplaceFieldValueToLocalizationKeys(bool useStudentLanguage = true)
        {
            Language language = useStudentLanguage ? MarketAndLanguage.GetStudentLanguage() : MarketAndLanguage.GetParentLanguage();
            foreach (Entry entry in m_entries)
            {
                string translation = TranslationManager.instance.GetTranslation(language, entry.table, entry.key);
                if (translation == null)
                    continue;
                if (entry.text is Text)
                    ((Text)entry.text).text = translation;
                else
                    ((TextMeshProUGUI)entry.text).text = translation;
            }
        }

        private static string GetText(object text)
        {
            // Anything that is not a Text is cast to TextMeshProUGUI; the check above passes only
            // these two types in.
            return text is Text ? ((Text)text).text : ((TextMeshProUGUI)text).text;
        }
    }
}
