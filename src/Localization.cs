using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Text arrays hold one slot per language, indexed by the Language value, so 0..5 must map to
    /// the first six Language members.
    /// </summary>
    public class Languages
    {
        public const int numLanguages = 6;
    }

    /// <summary>
    /// A localization class that holds localized strings for a single quest object.
    /// </summary>
    class Localization
    {
        /// <summary>
        /// Holds the Language member name, parsed back in InsertInto.
        /// </summary>
        private string name; 

        private List<string> tags = new List<string>();

        public Localization()
        {
        }

        /// <summary>
        /// Constructor that pulls localized strings from a quest object.
        /// </summary>
        /// <param name="quest">Quest object to read from.</param>
        /// <param name="type">Language type to read.</param>
        /// <param name="version">Version of quest to read from.</param>
        public Localization(Quest quest, Language type, int version)
        {
            // Strings for one language, in the same depth-first order as Quest.GetTextNodes.
            this.name = type.ToString();

            // Get the text nodes from the quest.
            List<QuestNode> textNodeList = quest.GetTextNodes(version);
            for (int i = 0; i < textNodeList.Count; i++)
            {
                string text = null;

                // Objectives and events derive from QuestNode_Text through QuestNode_Scriptable,
                // so the cast holds. A group is also a QuestNode_Text and takes this branch.
                if ((textNodeList[i] is QuestNode_Text) || (textNodeList[i] is QuestNode_Objective) || (textNodeList[i] is QuestNode_Event))
                {
                    text = ((QuestNode_Text)textNodeList[i]).GetText(type);
                }
                else if (textNodeList[i] is QuestNodeContainer_Text)
                {
                    text = ((QuestNodeContainer_Text)textNodeList[i]).GetText(type);
                }

                // Ignore the ones that don't have text.
                if (text != null)
                {
                    tags.Add(text);
                }
            }
        }

        /// <summary>
        /// Insert the localized quest nodes back into the quest.
        /// </summary>
        /// <param name="quest">Quest to insert into.</param>
        /// <param name="version">Version of quest to insert into.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public bool InsertInto(Quest quest, int version)
        {
            // Get the text nodes from the quest.
            List<QuestNode> textNodeList = quest.GetTextNodes(version);
            // Enum.Parse throws for a name outside Language. Localizer.Read only keeps names that
            // pass Validate.
            Language language = (Language)Enum.Parse(typeof(Language), name, true);

            // Now get the text from the quest.
            int tagIndex = 0;
            // Tags are matched to nodes by position only. The node list must have the same order
            // and length as when the tags were written; fewer tags than nodes throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < textNodeList.Count; i++)
            {
                // Save all the nodes, including empty ones.
                if ((textNodeList[i] is QuestNode_Text) || (textNodeList[i] is QuestNode_Objective) || (textNodeList[i] is QuestNode_Event))
                {
                    ((QuestNode_Text)textNodeList[i]).SetText(language, tags[tagIndex]);
                }
                else if (textNodeList[i] is QuestNodeContainer_Text)
                {
                    ((QuestNodeContainer_Text)textNodeList[i]).SetText(language, tags[tagIndex]);
                }

                tagIndex++;
            }

            return true;
        }

        public void Read(Utility.GameReader reader, bool asUnicode)
        {
            name = reader.ReadString();
            int tagCount = reader.ReadInt32();
            for (int i = 0; i < tagCount; i++ )
            {
                string s;

                // Files older than version 7 store strings in the older form. Write always uses
                // WriteWString, so rewritten files use the newer form.
                if (asUnicode)
                {
                    s = reader.ReadUnicodeString();
                }
                else
                {
                    s = reader.ReadWString();
                }

                tags.Add(s);
            }
        }

        public void Write(Utility.GameWriter writer)
        {
            writer.WriteString(name);
            writer.WriteInt32(tags.Count);

            for (int i = 0; i < tags.Count; i++)
            {
                writer.WriteWString(tags[i]);
            }
        }

        /// <summary>
        /// A language whose strings are all empty is treated as absent and is not saved.
        /// </summary>
        public bool IsValid()
        {
            bool valid = false;

            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i] != "")
                {
                    valid = true;
                    break;
                }
            }

            return valid;
        }

        public string GetName()
        {
            return name;
        }
    }

    /// <summary>
    /// The localizer class removes text nodes from a quest, and replaces them
    /// with references to allow for localization.  This is a strategy for decoupling
    /// the quest from its text.
    /// </summary>
    public class Localizer
    {
        public const Language defaultLanguage = Language.enUS;

        private Quest quest;
        private List<Localization> localizations = new List<Localization>();

        /// <summary>
        /// Exact, case-sensitive match against the first numLanguages Language names.
        /// </summary>
        bool Validate(string name)
        {
            for (int i = 0; i < Languages.numLanguages; i++ )
            {
                Language language = (Language)i;
                if (name == language.ToString())
                {
                    return true;
                }
            }

            return false;
        }

        private void GetLocalization(int version)
        {
            for (int i = 0; i < Languages.numLanguages; i++)
            {
                Language language = (Language)i;
                Localization localization = new Localization(quest, language, version);
                if (localization.IsValid())
                {
                    localizations.Add(localization);
                }
            }
        }

        public Localizer()
        {
            quest = null;
        }

        public Localizer(Quest q, int version)
        {
            quest = q;
            GetLocalization(version);

            return;
        }

        public void Write(Utility.GameWriter writer)
        {
            writer.WriteInt32(localizations.Count);
            for (int i = 0; i < localizations.Count; i ++ )
            {
                localizations[i].Write(writer);
            }
        }

        public void Read(Utility.GameReader reader, bool asUnicode)
        {
            int count = reader.ReadInt32();
            // Localizations with unknown names are still read, so the stream stays aligned, and
            // then dropped.
            for (int i = 0; i < count; i ++ )
            {
                Localization localization = new Localization();
                localization.Read(reader, asUnicode);
                if (Validate(localization.GetName()))
                {
                    localizations.Add(localization);
                }
            }
        }

        public void InsertLocalization(Quest q, int version)
        {
            // Re-add all the text nodes.
            for (int i = 0; i < localizations.Count; i++)
            {
                // The bool from InsertInto is ignored; it always returns true.
                localizations[i].InsertInto(q, version);
            }
        }
    }
}
