namespace Mindscape.LightSpeed.MetaData
{
    /// <summary>
    /// The type of an association between two entities.
    /// </summary>
    public enum AssociationType
    {
        /// <summary>
        /// A one-to-one association between two entities.
        /// </summary>
        OneToOne,

        /// <summary>
        /// A one-to-many association between two entities.
        /// </summary>
        OneToMany,
    }
}
