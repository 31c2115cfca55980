using UnityEngine;

namespace Core.Localization.LinguaFranca.Runtime
{
    /// <summary>
    /// Translates the marked text fields of its GameObject when it wakes.
    /// </summary>
    public class TextToTranslate : MonoBehaviour
    {
        protected virtual void Awake()
        {
            Translate();
        }

        /// <summary>
        /// Makes the key dump only when it first adds it.
        /// </summary>
        public virtual void Translate()
        {
            TranslationKeyInInspectorDump dump = GetComponent<TranslationKeyInInspectorDump>();
            if (dump == null)
            {
                dump = gameObject.AddComponent<TranslationKeyInInspectorDump>();
                dump.MakeLocalizationKeyInInspectorDump();
            }
            dump.ReplaceFieldValueToLocalizationKeys();
        }

        /// <summary>
        /// Remakes the key dump from the current texts on every call.
        /// </summary>
        public virtual void RefreshDumpKeyAndTranslate()
        {
            TranslationKeyInInspectorDump dump = GetComponent<TranslationKeyInInspectorDump>();
            if (dump == null)
                dump = gameObject.AddComponent<TranslationKeyInInspectorDump>();
            dump.MakeLocalizationKeyInInspectorDump();
            dump.ReplaceFieldValueToLocalizationKeys();
        }
    }
}
