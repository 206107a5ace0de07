/*
 * On Awake, replaces the TextMesh or UI Text content with the inspector string for the device
 * language: Russian, Arabic, French, Vietnamese or Portuguese. It then turns a backslash followed
 * by n, and each asterisk, into line breaks.
 */
using UnityEngine;
using UnityEngine.UI;

public class translateLanguages : MonoBehaviour
{
    public string rus, Oman, France, Vietnam, Brazil;

    /// <summary>
    /// True selects the UI Text component; false needs a TextMesh.
    /// </summary>
    public bool canvass;
    void Awake()
    {
        SystemLanguage lang = Application.systemLanguage;
        string trans = "";

        if (lang == SystemLanguage.Russian && rus != "")
        {
            trans = rus;
        }
        if (lang == SystemLanguage.Arabic && Oman != "")
        {
            trans = Oman;
        }
        if (lang == SystemLanguage.French && France != "")
        {
            trans = France;
        }
        if (lang == SystemLanguage.Vietnamese && Vietnam != "")
        {
            trans = Vietnam;
        }
        if (lang == SystemLanguage.Portuguese && Brazil != "")
        {
            trans = Brazil;
        }
        // Other languages, or an empty string for the device language, leave the text untouched.
        if (trans != "")
        {
            if (!canvass)
            {
                GetComponent<TextMesh>().text = trans;
                TextMesh msh = gameObject.GetComponent<TextMesh>();
                string newText = msh.text.Replace("\\n", "\n");
                newText = newText.Replace("*", "\n");
                msh.text = newText;
            }
            else
            {
                GetComponent<Text>().text = trans;
                Text msh = gameObject.GetComponent<Text>();
                string newText = msh.text.Replace("\\n", "\n");
                newText = newText.Replace("*", "\n");
                msh.text = newText;
            }
        }
       

    }
}
