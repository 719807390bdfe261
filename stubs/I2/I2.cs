// Stand-in for the I2 localisation asset: the current language and the term a label is bound to.
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguageCode = "en";
    }

    /// <summary>The language data is not in the repo, so a label keeps the text the code sets; the term is recorded.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term;
        public void SetTerm(string primary) { Term = primary; }
    }
}
