/*
 * Action that plays a video file by path, with a flag for whether the viewer may skip it. Both are
 * edited as properties and written after the base fields, path first, then the flag.
 */
using System;
using Utility;

namespace Common
{
    /// <summary>
    /// Plays a video.
    /// </summary>
    public class ScriptableAction_PlayVideo : ScriptableAction
    {
        private string path = "";
        /// <summary>
        /// Defaults to skippable until the editor or the stream sets it.
        /// </summary>
        private bool allowSkip = true;

        public ScriptableAction_PlayVideo()
            : base(ScriptableAction.Type.PlayVideo)
        {
            resourceType = "ogg";
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // Only the path appears, shown in full rather than as a file name; an empty path shows
            // "?".
            return string.Format("PlayVideo '{0}'", path != "" ? path : "?", allowSkip);
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("Video path", "Video file to play. Path is relative to main directory.", path, "*.ogg"),
                new Property("AllowSkip", "TRUE: Video is skippable.\nFALSE: Video is not skippable.", allowSkip)
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            path = (string)properties[0].Value;
            // Index 1 is the boolean property, so the order of the two properties built above must
            // not change.
            allowSkip = (bool)properties[1].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            path = reader.ReadString();
            allowSkip = reader.ReadBool();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteString(path);
            writer.WriteBool(allowSkip);
        }
    }
}
