namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Level of a release; Major matches a product's MajorUpdateLevel.
    /// </summary>
    public enum UpdateLevel
    {
        Minor,
        Major
    }
}
