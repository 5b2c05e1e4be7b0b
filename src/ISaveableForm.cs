/*
 * Contract for forms that report edit, undo and redo state and can save and close.
 */
namespace JsonConfigEditor
{
    public interface ISaveableForm
    {
        bool Edited { get; }
        bool CanUndo { get; }
        bool CanRedo { get; }
        bool WasOpen { get; }
        void Save();
        void Close();
    }
}
