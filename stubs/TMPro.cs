// Stand-in for TextMesh Pro, which this machine lacks: only the members that the scripts and the
// start use.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Component
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : Component
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;

        /// <summary>A typed character: the validator, when there is one, decides what the text keeps.</summary>
        public void Append(char input)
        {
            if (inputValidator == null)
            {
                text = text.Insert(caretPosition, input.ToString());
                caretPosition++;
                return;
            }
            string t = text;
            int pos = caretPosition;
            inputValidator.Validate(ref t, ref pos, input);
            text = t;
            caretPosition = pos;
        }
    }
}
