/*
 * A TextToTranslate subclass whose TextMeshPro field carries the "student_homepage"
 * translation-key attribute.
 */
using TMPro;
using UnityEngine;
using Core.Localization.LinguaFranca.Runtime;

public class TextToTranslate_StudentHomepage : TextToTranslate
{
    [TranslationKeyIsValueInInspector("student_homepage")]
    [SerializeField] TextMeshProUGUI text;
}
