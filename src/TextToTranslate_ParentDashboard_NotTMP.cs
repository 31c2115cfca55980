/*
 * Runs parent-dashboard translation for an object whose UnityEngine.UI Text field carries a
 * translation-key attribute, working through a TranslationKeyInInspectorDump component on the same
 * GameObject whenever the parent language is not en_US. Translate builds the dump only when it has
 * to add that component, while RefreshDumpKeyAndTranslate rebuilds it every time. Both then
 * replace field values, passing false when TranslationManager reports the parent dashboard as
 * localized.
 */
using CYDAVIK.Core.V1.Utils;
using Core.Localization.LinguaFranca.Runtime;
using UnityEngine;
using UnityEngine.UI;

public class TextToTranslate_ParentDashboard_NotTMP : TextToTranslate {
    [SerializeField] [TranslationKeyIsValueInInspector("Parent Dashboard")] Text text;

    public override void Translate() {
        // For en_US nothing is changed, so the inspector text stays as authored.
        if (MarketAndLanguage.GetParentLanguage() != Language.en_US) {
            TranslationKeyInInspectorDump t = gameObject.GetComponent<TranslationKeyInInspectorDump>();
            if (t == null) {
                t = gameObject.AddComponent<TranslationKeyInInspectorDump>();
                t.MakeLocalizationKeyInInspectorDump();
            }

            if (!TranslationManager.instance.isLocalized_parent_dashboard) {
                t.ReplaceFieldValueToLocalizationKeys();
            } else
                t.ReplaceFieldValueToLocalizationKeys(false);
        }
    }

    public override void RefreshDumpKeyAndTranslate() {
        if (MarketAndLanguage.GetParentLanguage() != Language.en_US) {
            TranslationKeyInInspectorDump t = gameObject.GetComponent<TranslationKeyInInspectorDump>();
            if (t == null) {
                t = gameObject.AddComponent<TranslationKeyInInspectorDump>();
                
            }
            t.MakeLocalizationKeyInInspectorDump();

            if (!TranslationManager.instance.isLocalized_parent_dashboard) {
                t.ReplaceFieldValueToLocalizationKeys();
            } else
                t.ReplaceFieldValueToLocalizationKeys(false);
        }
    }
}
