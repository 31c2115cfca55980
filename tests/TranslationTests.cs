/*
 * Checks the translation components for the parent dashboard and the student homepage. Every test
 * starts from en_US for both the parent and the student language, then changes the ones it needs.
 * Tmp makes an inactive text object whose text is the key. Translated adds a TextToTranslate
 * subtype, sets its text field and activates the object, and the component translates on waking.
 */
using Core.Localization.LinguaFranca.Runtime;
using CYDAVIK.Core.V1.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TranslationTests
{
    public TranslationTests()
    {
        Host.NewScene();
        MarketAndLanguage.SetParentLanguage(Language.en_US);
        MarketAndLanguage.SetStudentLanguage(Language.en_US);
    }

    private static TextMeshProUGUI Tmp(string key, FontStyles style = FontStyles.Normal)
    {
        TextMeshProUGUI text = Scene.Make(key, active: false).AddComponent<TextMeshProUGUI>();
        text.text = key;
        text.fontStyle = style;
        return text;
    }

    /// <summary>
    /// Adds the translating component for the text on its inactive object, then wakes it.
    /// </summary>
    private static T Translated<T>(Component text) where T : TextToTranslate, new()
    {
        T component = text.gameObject.AddComponent<T>();
        Host.Set(component, "text", text);
        text.gameObject.SetActive(true);
        return component;
    }

    [Fact]
    public void ParentDashboardTextClearsItalicInChineseAndRestoresItAfter()
    {
        MarketAndLanguage.SetParentLanguage(Language.zh_CN);
        TextMeshProUGUI text = Tmp("Learn More", FontStyles.Bold | FontStyles.Italic);
        TextToTranslate_ParentDashboard component = Translated<TextToTranslate_ParentDashboard>(text);
        Assert.Equal("了解更多", text.text);
        // In Chinese the italic flag is cleared while bold is kept.
        Assert.Equal(FontStyles.Bold, text.fontStyle);

        MarketAndLanguage.SetParentLanguage(Language.en_US);
        component.RefreshDumpKeyAndTranslate();
        Assert.Equal(FontStyles.Bold | FontStyles.Italic, text.fontStyle);
        // Back in en_US, refreshing restores the italic flag, but the text stays Chinese because
        // the refresh reads its key from the text now shown.
        Assert.Equal("了解更多", text.text);

        TextMeshProUGUI plain = Tmp("Progress");
        component.SetTextObject(plain);
        component.Translate();
        Assert.Equal(FontStyles.Normal, plain.fontStyle);
    }

    [Fact]
    public void ParentDashboardTextTakesTheStudentLanguageWhereTheDashboardIsNotLocalized()
    {
        // With the parent language still en_US, the English text stays as it is; with parent
        // es_ES, the text comes out in the student language, zh_CN.
        MarketAndLanguage.SetStudentLanguage(Language.zh_CN);
        TextMeshProUGUI english = Tmp("Progress");
        Translated<TextToTranslate_ParentDashboard>(english);
        Assert.Equal("Progress", english.text);

        MarketAndLanguage.SetParentLanguage(Language.es_ES);
        TextMeshProUGUI spanish = Tmp("Progress");
        Translated<TextToTranslate_ParentDashboard>(spanish);
        Assert.Equal("学习进度", spanish.text);
    }

    [Fact]
    public void TranslateKeepsTheFirstKeysAndRefreshTakesTheNewText()
    {
        MarketAndLanguage.SetParentLanguage(Language.zh_CN);
        Text text = Scene.Make("Legacy", active: false).AddComponent<Text>();
        text.text = "Progress";
        TextToTranslate_ParentDashboard_NotTMP component = Translated<TextToTranslate_ParentDashboard_NotTMP>(text);
        Assert.Equal("学习进度", text.text);

        text.text = "Settings";
        component.Translate();
        // Translate keeps the key it captured first, so the changed text is turned back into the
        // old translation; only RefreshDumpKeyAndTranslate reads the new key.
        Assert.Equal("学习进度", text.text);
        text.text = "Settings";
        component.RefreshDumpKeyAndTranslate();
        Assert.Equal("设置", text.text);
    }

    [Fact]
    public void StudentHomepageTextTranslatesIntoTheStudentLanguage()
    {
        MarketAndLanguage.SetStudentLanguage(Language.zh_CN);
        TextMeshProUGUI text = Tmp("Classroom");
        Translated<TextToTranslate_StudentHomepage>(text);
        Assert.Equal("教室", text.text);
    }
}
