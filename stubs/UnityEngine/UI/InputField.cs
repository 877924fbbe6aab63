// Stand-in for Unity's UnityEngine.UI.InputField (no Unity here): only the nested option enums src uses.
namespace UnityEngine.UI
{
    public class InputField
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
    }
}
