using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// A collection of editable properties. Allows scriptable events to be updated via properties.
    /// </summary>
    public class ScriptableBase
    {
        protected string resourceType;

		/// <summary>
		/// Null means no custom choices; subclasses override to supply them.
		/// </summary>
		public virtual List<string> GetCustomChoices()
		{
			return null;
		}

        /// <summary>
        /// Gets a A list of the properties that can be edited.
        /// </summary>
        /// <param name="workingDir">Working directory path</param>
        /// <param name="modName">Name of the mod.</param>
        /// <returns>
        /// An array where element contains an editable property.
        /// </returns>
        public virtual Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return null;
		}

        /// <summary>
        /// File extension of the resource this scriptable points to, such as "qst" or "dbr", set by
        /// subclasses.
        /// </summary>
        public string GetResourceType() { return resourceType; }

        /// <summary>
        /// Update the condition using the given set of properties.
        /// </summary>
        /// <param name="workingDir">Working directory path</param>
        /// <param name="modName">Name of the mod.</param>
        /// <param name="properties">
        /// An array where element contains a property value that was changed
        /// from what is currently assigned to this scriptable event.
        /// </param>
        public virtual void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
        }
    }
}
