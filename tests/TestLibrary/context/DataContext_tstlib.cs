using raldelio.business.context;
using raldelio.data.context;

namespace tst_bizLibTest_blb.context
{
    /// <summary>
    /// The business data context of the test library.
    /// </summary>
    public class DataContext_tstlib : BusinessDataContext
    {
        public DataContext_tstlib(DataContext aDataContext) : base(aDataContext)
        {
        }
    }
}
