/*
 * Holds one string per language for a quest node, starting each as empty so GetText returns ""
 * until SetText is called, and shows that string unchanged as the tree entry.
 */
using System;
using Utility;

namespace Common
{
    public class QuestNode_Text : QuestNode
    {
        protected string[] text;

        public QuestNode_Text(Type t)
            : base(t)
        {
            text = new string[Languages.numLanguages];
            for (int i = 0; i < Languages.numLanguages; ++i)
            {
                text[i] = "";
            }
        }

        public string GetText(Language language) { return text[(int)language]; }
        public void SetText(Language language, string localizedText) { text[(int)language] = localizedText; }

        // Description for tree entry.
        public override string Description(Language language, string workingDir, string modName)
        {
            return text[(int)language];
        }
    }
}
