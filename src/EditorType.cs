/*
 * Shared enumerations for the scripting editor: the kind of scriptable being edited, edit modes,
 * languages, choice kinds, how conditions combine, and colour roles. It also declares the
 * interface through which an editable object supplies the list of options for one of its
 * properties.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Select the type of scriptable object being edited.
    /// </summary>
    public enum EditorType
    {
        Condition,
        Action,
    }

    public enum EditMode
    {
        Change,
        Edit,
        Remove,
    }

    public enum Language
    {
        enUS,
        enGB,
        es,
        fr,
        de,
        it,

        /// <summary>
        /// COUNT follows the last language, so its value equals the number of languages, which is
        /// six.
        /// </summary>
        COUNT
    }

    public enum ChoiceType
    {
        Bool,
        Difficulty,
    }

    public enum ScriptableConditionOperator
    {
        And,
        Or,
    }

    public enum ManagedColor
    {
        Speech = 0,
        Continue,
        Accept,
        Decline,
        End,
        Link,
        Generic,
        Objective,
        Reward,
        Warning,
        Condition,
        Action,
    }

    public interface PropertyChoiceInterface
    {
        List<string> GetChoices(Language language, string workingDir, string modName, Property property, Property[] properties);
    }
}
