/*
 * Text prompt contract in which the prompt text and title are write-only, while UserInput can be
 * read back.
 */
namespace ContamBase.nsView
{
    public interface ITextInputView
    {
        string UserPrompt { set; }
        bool? ShowPrompt();
        string UserInput { get; set; }
        string PromptTitle { set; }
        object Owner { get; set; }
    }
}
