// Stands in for the localization library (I2 Localization): named values for "{[NAME]}" in a text.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Keeps parameter values by name for the Localize on the same GameObject.
    /// </summary>
    public class LocalizationParamsManager : MonoBehaviour
    {
        private readonly Dictionary<string, string> m_parameters = new Dictionary<string, string>();

        internal IReadOnlyDictionary<string, string> Parameters
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// Stores value under name and, when localize is true, has the Localize on the same
        /// GameObject write its text again.
        /// </summary>
        public void SetParameterValue(string name, string value, bool localize = true)
        {
            if (string.IsNullOrEmpty(name))
            {
                Debug.LogWarning("LocalizationParamsManager: parameter without a name");
                return;
            }
            m_parameters[name] = value;
            if (localize)
            {
                Localize target = GetComponent<Localize>();
                if (target != null)
                {
                    target.OnLocalize();
                }
            }
        }
    }
}
