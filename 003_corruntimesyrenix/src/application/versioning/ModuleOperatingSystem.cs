namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Operating system a release runs on (PlatformUpdateRequest.OperatingSystems).
    /// </summary>
    public enum ModuleOperatingSystem
    {
        Windows
    }
}
