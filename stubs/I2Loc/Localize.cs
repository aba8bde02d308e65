// Stands in for the localization library (I2 Localization): writes a term's translation into a text.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Writes the translation of Term into the TextMeshProUGUI on the same GameObject, with the
    /// parameters of a LocalizationParamsManager there filled in ("{[NAME]}") and then
    /// PrimaryTermModifier applied. Writes again on OnEnable and when the language changes. An
    /// unknown term writes the term itself; a null or empty term leaves the text alone.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        public enum TermModification
        {
            DontModify,
            ToUpper,
            ToLower
        }

        public TermModification PrimaryTermModifier = TermModification.DontModify;

        [SerializeField]
        private string m_term;

        public string Term
        {
            get { return m_term; }
        }

        public void SetTerm(string term)
        {
            m_term = term;
            OnLocalize();
        }

        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(m_term))
            {
                return;
            }
            TextMeshProUGUI target = GetComponent<TextMeshProUGUI>();
            if (target == null)
            {
                Debug.LogWarning("Localize: no TextMeshProUGUI beside the Localize for " + m_term);
                return;
            }
            string text = LocalizationManager.GetTranslation(m_term) ?? m_term;
            LocalizationParamsManager parameters = GetComponent<LocalizationParamsManager>();
            if (parameters != null)
            {
                foreach (var parameter in parameters.Parameters)
                {
                    text = text.Replace("{[" + parameter.Key + "]}", parameter.Value ?? "");
                }
            }
            if (PrimaryTermModifier == TermModification.ToUpper)
            {
                text = text.ToUpper(LocalizationManager.CurrentCulture);
            }
            else if (PrimaryTermModifier == TermModification.ToLower)
            {
                text = text.ToLower(LocalizationManager.CurrentCulture);
            }
            target.text = text;
        }

        private void OnEnable()
        {
            LocalizationManager.Register(this, true);
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.Register(this, false);
        }
    }
}
