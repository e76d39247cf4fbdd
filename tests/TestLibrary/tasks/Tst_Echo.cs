namespace tst_bizLibTest_blb.tasks
{
    public class Tst_Echo : raldelio.business.tasks.BusinessTask
    {
    }
}
