using System;

namespace Core.Localization.LinguaFranca.Runtime
{
    /// <summary>
    /// The marked text field's inspector value is its key in the named table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TranslationKeyIsValueInInspectorAttribute : Attribute
    {
        public TranslationKeyIsValueInInspectorAttribute(string table)
        {
            this.table = table;
        }

        public string table { get; private set; }
    }
}
