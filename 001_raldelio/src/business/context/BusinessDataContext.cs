/*
 * Wraps a data-layer DataContext for the business layer, creating a fresh one when the constructor
 * gets null, and hands it out through GetDataContext.
 */
using raldelio.data.context;

namespace raldelio.business.context
{
  public class BusinessDataContext
  {
    protected raldelio.data.context.DataContext DataContext;

    public BusinessDataContext(raldelio.data.context.DataContext aDataContext = null)
    {
      this.DataContext = aDataContext == null ? new DataContext() : aDataContext;
    }

    public raldelio.data.context.DataContext GetDataContext()
    {
      return this.DataContext;
    }
  }
}
