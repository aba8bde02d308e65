// Stands in for the localization library (I2 Localization): a term read as its translation.
using System;

namespace I2.Loc
{
    /// <summary>
    /// Holds a term. Reads as the term's translation in the current language, or as the term
    /// itself when the table lacks it, so a missing text stays visible.
    /// </summary>
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(string term)
        {
            mTerm = term;
        }

        public static implicit operator LocalizedString(string term)
        {
            return new LocalizedString(term);
        }

        public static implicit operator string(LocalizedString localizedString)
        {
            return localizedString.ToString();
        }

        public override string ToString()
        {
            return LocalizationManager.GetTranslation(mTerm) ?? mTerm ?? "";
        }
    }
}
