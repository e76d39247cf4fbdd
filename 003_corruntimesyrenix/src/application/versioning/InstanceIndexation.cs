namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Whether an instance takes the standard file or its specific (indexed) file of a release.
    /// </summary>
    public enum InstanceIndexation
    {
        Standard,
        Specific
    }
}
