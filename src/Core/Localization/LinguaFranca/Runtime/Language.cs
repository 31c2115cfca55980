/*
 * Languages that key the translation tables, used as folder names.
 */
namespace Core.Localization.LinguaFranca.Runtime
{
    public enum Language
    {
        en_US,
        zh_CN,
        es_ES
    }
}
