// Stand-in for Unity's UnityEngine.TextAsset (no Unity here): the text of a shipped data file.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text
        {
            get { return m_Text; }
        }
    }
}
