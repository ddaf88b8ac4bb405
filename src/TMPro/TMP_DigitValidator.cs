/*
 * Accepts only the characters 0 to 9, appending each to the text and advancing the caret; any
 * other character is rejected by returning char 0.
 */
namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch.ToString();
                pos += 1;
                return ch;
            }
            
            return (char)0;
        }
    }
}
