using CYDAVIK.Core.V1.Utils;
using Core.Localization.LinguaFranca.Runtime;
using TMPro;
using UnityEngine;

/// <summary>
/// Parent-area TMP text that clears italic for Chinese and runs translation for every parent
/// language except US English.
/// </summary>
public class TextToTranslate_ParentDashboard : TextToTranslate {
    [SerializeField] [TranslationKeyIsValueInInspector("Parent Dashboard")] TextMeshProUGUI text;

    private FontStyles m_originalStyle;
    
    /// <summary>
    /// The style is stored before base.Awake, which may translate and change fontStyle.
    /// </summary>
    protected override void Awake() {
        if (text != null) this.m_originalStyle = text.fontStyle;
        
        base.Awake();
    }

    /// <summary>
    /// A text set here after Awake brings its own style as the original one.
    /// </summary>
    public void SetTextObject(TextMeshProUGUI p_text) {
        text = p_text;
        if (text != null) this.m_originalStyle = text.fontStyle;
    }

    /// <summary>
    /// Always starts from the style captured in Awake or SetTextObject, so switching away from
    /// Chinese brings back any italic.
    /// </summary>
    private void RemoveFlipItalic() {
        // this is because in chinese we have a font mapper that deletes the commands STYLE_FACEITALIC and sets STYLE_FLIPITALIC so we just remove italic
        // Gotcha: flipitalic is italic in Mandrin so unset even if the font as a keyword as it never makes sense for ZH fonts to be in Italic!
        if(MarketAndLanguage.GetParentLanguage() == Language.zh_CN)
            text.fontStyle = this.m_originalStyle & (~FontStyles.Italic);
        else
            text.fontStyle = this.m_originalStyle;
    }
    
    /// <summary>
    /// Translate builds the key dump only the first time it adds the component, while
    /// RefreshDumpKeyAndTranslate rebuilds it on every call.
    /// </summary>
    public override void Translate() {
        RemoveFlipItalic();
        
        if (MarketAndLanguage.GetParentLanguage() != Language.en_US) {
            TranslationKeyInInspectorDump t = gameObject.GetComponent<TranslationKeyInInspectorDump>();
            if (t == null) {
                t = gameObject.AddComponent<TranslationKeyInInspectorDump>();
                t.MakeLocalizationKeyInInspectorDump();
            }

            // When parent-dashboard text is not localized, the default argument is passed instead
            // of false.
            if (!TranslationManager.instance.isLocalized_parent_dashboard) {
                t.ReplaceFieldValueToLocalizationKeys();
            } else
                t.ReplaceFieldValueToLocalizationKeys(false);
        }
    }

    public override void RefreshDumpKeyAndTranslate() {
        RemoveFlipItalic();
        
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
