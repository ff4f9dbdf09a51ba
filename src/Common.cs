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
        /// <summary>
        /// Text for a CDATA section: a "]]>" in it is split over two sections, which read back as
        /// one text. Null gives "".
        /// </summary>
        public static string EscapeCData(string text)
        {
            return (text ?? "").Replace("]]>", "]]]]><![CDATA[>");
        }
    }
}
