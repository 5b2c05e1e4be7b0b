/*
 * Selectable localizations: a default entry plus two language codes.
 */
namespace JsonConfigEditor
{
    public enum LocalizationEnum
    {
        Default,
		en,
		ru
    }
}
