namespace altaTec.Design
{
    /// <summary>
    /// 字段类型
    /// </summary>
    public enum DataFieldType
    {
        /// <summary>
        /// 普通字段
        /// </summary>
        Normal,
        /// <summary>
        /// 关联字段，值取自另一数据实体
        /// </summary>
        Relation,
        /// <summary>
        /// 虚拟字段
        /// </summary>
        Virtual,
        /// <summary>
        /// 关联数据实体字段
        /// </summary>
        EntityRelation
    }
}
