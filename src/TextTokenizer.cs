using System.IO;
using System.Text.RegularExpressions;

namespace Utility
{
    /// <summary>
    /// Splits a Lua script into tokens: a name (dots and colons included, as in "script.load" or
    /// "Quest.Obj:Give"), a quoted string with its quotes, or a single punctuation mark. Comments,
    /// from "--" to the end of the line or a block from "--[[" to "]]", give no tokens. A missing
    /// file gives empty text.
    /// </summary>
    public class TextTokenizer
    {
        private static readonly Regex BlockCommentStart = new Regex(@"\G--\[(=*)\[");
        private string text;
        private int position;

        public TextTokenizer(string path)
        {
            text = File.Exists(path) ? File.ReadAllText(path) : "";
            position = 0;
        }

        public string GetText() { return text; }

        /// <summary>
        /// The offset in the text that the next token is read from.
        /// </summary>
        public int GetPosition() { return position; }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == ':';
        }

        /// <summary>
        /// Returns null at the end of the text.
        /// </summary>
        public string GetToken()
        {
            while (position < text.Length)
            {
                if (char.IsWhiteSpace(text[position]))
                {
                    position++;
                }
                else if (string.CompareOrdinal(text, position, "--", 0, 2) == 0)
                {
                    // A block comment, "--[[" or "--[==[", runs to its "]]" or "]==]"; any other
                    // comment to the end of the line.
                    Match block = BlockCommentStart.Match(text, position);
                    string end = block.Success ? "]" + block.Groups[1].Value + "]" : "\n";
                    int endPosition = text.IndexOf(end, position + block.Length, System.StringComparison.Ordinal);
                    position = endPosition < 0 ? text.Length : endPosition + (block.Success ? end.Length : 0);
                }
                else
                {
                    break;
                }
            }

            if (position >= text.Length)
            {
                return null;
            }

            int start = position;
            char first = text[position++];
            if (first == '"' || first == '\'')
            {
                while (position < text.Length && text[position] != first)
                {
                    position += (text[position] == '\\') ? 2 : 1;
                }
                position = System.Math.Min(position + 1, text.Length);
            }
            else if (IsNameChar(first))
            {
                while (position < text.Length && IsNameChar(text[position]))
                {
                    position++;
                }
            }

            return text.Substring(start, position - start);
        }
    }
}
