namespace tk2dRuntime
{
    /// <summary>
    /// Used by EditorOnlyModeInit to force object references to latest
    /// attached sprite data. This is important if data has changed but
    /// still references old sprites.
    /// </summary>
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Checked per collection; ForceBuild itself receives no collection to work with.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        void ForceBuild();
    }
}
