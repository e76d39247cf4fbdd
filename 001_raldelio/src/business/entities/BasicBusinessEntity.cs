namespace raldelio.business.entities
{
    /// <summary>
    /// The kind of business entity an object stands for; data contexts key their elements by
    /// its name.
    /// </summary>
    public enum BasicBusinessEntity
    {
        None,
        Change,
        Valid,
        BusinessEntity,
        MetaObject,
        MetaSchema,
        EcmAction,
        OrganizationRule,
        DocumentLibrary,
        Document,
        DataTemplate,
        BusinessActionProfile
    }
}
