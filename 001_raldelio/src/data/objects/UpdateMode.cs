namespace raldelio.data.objects
{
    /// <summary>
    /// What ObjectDetail.Update and Repair may change: the value types, and whether attributes
    /// the references lack are deleted and those they hold are added.
    /// </summary>
    public enum UpdateMode
    {
        Repair_ValueType,
        Delete_Attributes,
        Add_Attributes
    }
}
