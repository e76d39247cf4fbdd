namespace raldelio.data
{
    /// <summary>
    /// Where data, a reference or a business library comes from. It is written by name.
    /// </summary>
    public enum DataSourceKind
    {
        Unknown,
        Undefined = Unknown,
        File,
        File_JsonInXml,
        Data,
        Database,
        FileSource,
        EmbedResourceSource,
        CentralBusinessDictionary,
        embeddedTemplate,
        General,
        Specific
    }
}
