// Stand-in for SmartLocalization's LocalizedTextPro3D (no SmartLocalization here): puts the text of its key into a TextMeshPro,
// again whenever the language changes.
using TMPro;
using UnityEngine;

namespace SmartLocalization.Editor
{
    public class LocalizedTextPro3D : MonoBehaviour
    {
        public TextMeshPro textObject;

        [SerializeField]
        string localizedKey;

        public string LocalizedKey
        {
            get { return localizedKey; }
            set
            {
                localizedKey = value;
                Apply();
            }
        }

        void Awake()
        {
            LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
            Apply();
        }

        void OnEnable()
        {
            Apply();
        }

        void OnDestroy()
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }

        void OnChangeLanguage(LanguageManager manager)
        {
            if (this != null) Apply();
        }

        void Apply()
        {
            if (!string.IsNullOrEmpty(localizedKey) && textObject != null)
            {
                textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
            }
        }
    }
}
