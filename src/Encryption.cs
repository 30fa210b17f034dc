/// <summary>
/// Reversible character substitution used to store PlayerPrefs values: Encrypt maps each character
/// through a fixed table, Decrypt applies the exact inverse table, and the int helpers go through
/// the number's decimal text. Both tables cover the same 35 characters (lowercase letters except q
/// and y, the ten digits and '.'), and no two characters map to the same output, so decrypting an
/// encrypted string gives back the input with every unmapped character removed. Characters with no
/// case, such as uppercase letters, spaces, 'q', 'y' or '-', are silently skipped, so output can be
/// shorter than input.
/// </summary>
public class Encryption
{
    public Encryption()
    {
    }

    /// <summary>
    /// Tracing the table, the default arrow "one" becomes "ki7": o to k, n to i, e to 7.
    /// </summary>
    public string EncryptString(string stringToEncrypt)
    {
        string finalString = Encrypt(stringToEncrypt);
        return new string(finalString.ToCharArray());
    }

    /// <summary>
    /// The int is turned into text first; a minus sign has no case in Encrypt, so -5 is stored as
    /// "m", the same text as 5.
    /// </summary>
    public string EncryptInt(int integerToEncrypt)
    {
        string tmpString = integerToEncrypt.ToString();
        string finalString = Encrypt(tmpString);
        return new string(finalString.ToCharArray());
    }

    /// <summary>
    /// Reverses EncryptString; "ki7" decrypts to "one".
    /// </summary>
    public string DecryptString(string stringToDecrypt)
    {
        string finalString = Decrypt(stringToDecrypt);
        return new string(finalString.ToCharArray());
    }

    /// <summary>
    /// The decrypted text must be a plain integer string: an empty input, or one that decrypts to
    /// '.', makes int.Parse throw a FormatException, and a value past the int range throws an
    /// OverflowException.
    /// </summary>
    public int DecryptInt(string intToDecrypt)
    {
        string encryptedIntString = Decrypt(intToDecrypt);
        int finalInt = int.Parse(encryptedIntString);
        return finalInt;
    }

    /// <summary>
    /// Builds the result one character at a time; only characters with a case below add anything.
    /// </summary>
    string Encrypt(string StringToEncrypt)
    {
        string encryptedString = string.Empty;
        foreach (char letter in StringToEncrypt)
        {
            switch (letter)
            {
                // The slash has its own case but adds nothing, the same as any unmapped character.
                case '/': break;
                case 'a':
                    encryptedString += 'n';
                    break;
                case 'b':
                    encryptedString += 'z';
                    break;
                case 'c':
                    encryptedString += '3';
                    break;
                case 'd':
                    encryptedString += 'p';
                    break;
                case 'e':
                    encryptedString += '7';
                    break;
                case 'f':
                    encryptedString += 's';
                    break;
                case 'g':
                    encryptedString += 'v';
                    break;
                case 'h':
                    encryptedString += 'a';
                    break;
                case 'i':
                    encryptedString += '2';
                    break;
                case 'j':
                    encryptedString += 'e';
                    break;
                case 'k':
                    encryptedString += '8';
                    break;
                case 'l':
                    encryptedString += 'c';
                    break;
                case 'm':
                    encryptedString += '0';
                    break;
                case 'n':
                    encryptedString += 'i';
                    break;
                case 'o':
                    encryptedString += 'k';
                    break;
                case 'p':
                    encryptedString += 'u';
                    break;
                // There is no case for 'q', so it drops out of the result.
                case 'r':
                    encryptedString += '5';
                    break;
                case 's':
                    encryptedString += '9';
                    break;
                case 't':
                    encryptedString += 'r';
                    break;
                case 'u':
                    encryptedString += '.';
                    break;
                case 'v':
                    encryptedString += 'f';
                    break;

                // 'y' has no case either, so names containing it lose that letter.
                case 'z':
                    encryptedString += 'b';
                    break;
                case 'w':
                    encryptedString += 'x';
                    break;
                case 'x':
                    encryptedString += ',';
                    break;

                // Digits map to letters and one symbol so EncryptInt output holds no digits in
                // their own places; 12 becomes "ho".
                case '0':
                    encryptedString += 'g';
                    break;
                case '1':
                    encryptedString += 'h';
                    break;
                case '2':
                    encryptedString += 'o';
                    break;
                case '3':
                    encryptedString += 'j';
                    break;
                case '4':
                    encryptedString += 'l';
                    break;
                case '5':
                    encryptedString += 'm';
                    break;
                case '6':
                    encryptedString += 't';
                    break;
                case '7':
                    encryptedString += 'd';
                    break;
                case '8':
                    encryptedString += '4';
                    break;
                case '9':
                    encryptedString += '1';
                    break;
                // The dot maps to '6', and Decrypt turns '6' back into a dot.
                case '.':
                    encryptedString += '6';
                    break;
            }
        }
        return new string(encryptedString.ToCharArray());
    }

    /// <summary>
    /// Each case is the inverse of one Encrypt case; adding a character to one table needs the
    /// matching case here, and its output must not clash with any existing one or decryption
    /// becomes ambiguous.
    /// </summary>
    string Decrypt(string StringToEncrypt)
    {
        string encryptedString = string.Empty;
        foreach (char letter in StringToEncrypt)
        {
            switch (letter)
            {
                // A minus sign and a slash are skipped, as are all characters not listed.
                case '-': break;
                case '/': break;
                case 'n':
                    encryptedString += 'a';
                    break;
                case 'z':
                    encryptedString += 'b';
                    break;
                case '3':
                    encryptedString += 'c';
                    break;
                case 'p':
                    encryptedString += 'd';
                    break;
                case '7':
                    encryptedString += 'e';
                    break;
                case 's':
                    encryptedString += 'f';
                    break;
                case 'v':
                    encryptedString += 'g';
                    break;
                case 'a':
                    encryptedString += 'h';
                    break;
                case '2':
                    encryptedString += 'i';
                    break;
                case 'e':
                    encryptedString += 'j';
                    break;
                case '8':
                    encryptedString += 'k';
                    break;
                case 'c':
                    encryptedString += 'l';
                    break;
                case '0':
                    encryptedString += 'm';
                    break;
                case 'i':
                    encryptedString += 'n';
                    break;
                case 'k':
                    encryptedString += 'o';
                    break;
                case 'u':
                    encryptedString += 'p';
                    break;
                case '5':
                    encryptedString += 'r';
                    break;
                case '9':
                    encryptedString += 's';
                    break;
                case 'r':
                    encryptedString += 't';
                    break;
                case '.':
                    encryptedString += 'u';
                    break;
                case 'f':
                    encryptedString += 'v';
                    break;

                case 'b':
                    encryptedString += 'z';
                    break;
                case 'x':
                    encryptedString += 'w';
                    break;
                case ',':
                    encryptedString += 'x';
                    break;

                // Letters back to digits; "ho" gives "12", which DecryptInt parses to 12.
                case 'g':
                    encryptedString += '0';
                    break;
                case 'h':
                    encryptedString += '1';
                    break;
                case 'o':
                    encryptedString += '2';
                    break;
                case 'j':
                    encryptedString += '3';
                    break;
                case 'l':
                    encryptedString += '4';
                    break;
                case 'm':
                    encryptedString += '5';
                    break;
                case 't':
                    encryptedString += '6';
                    break;
                case 'd':
                    encryptedString += '7';
                    break;
                case '4':
                    encryptedString += '8';
                    break;
                case '1':
                    encryptedString += '9';
                    break;
                case '6':
                    encryptedString += '.';
                    break;
            }
        }
        return new string(encryptedString.ToCharArray());
    }
}
