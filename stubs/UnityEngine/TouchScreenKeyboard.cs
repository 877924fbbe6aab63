// Stand-in for Unity's UnityEngine.TouchScreenKeyboard (no Unity here): no keyboard appears; the host/tests set
// text and done on the returned object.
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool done { get; set; }

        /// <summary>The keyboard opened last (for the host/tests to type into).</summary>
        public static TouchScreenKeyboard Last { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection,
            bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            Last = new TouchScreenKeyboard { text = text };
            return Last;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress
    }
}
