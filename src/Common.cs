namespace altaTec.XmlConfiguration
{
    public static class Common
    {
        /// <summary>
        /// Shared mutable state for the designer; whoever sets these fields decides which object
        /// the editors act on.
        /// </summary>
        public static xSingleTableTree currentSingleTableTree = null;
        public static xGrid currentGrid = null;
        public static xDataEntity currentDataEntity = null;
    }
}
