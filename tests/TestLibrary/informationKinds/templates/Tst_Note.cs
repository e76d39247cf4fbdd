namespace tst_bizLibTest_blb.informationKinds.templates
{
    public class Tst_Note : raldelio.data.templates.BaseDataTemplate
    {
    }
}
