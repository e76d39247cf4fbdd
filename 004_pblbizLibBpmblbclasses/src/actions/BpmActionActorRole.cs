/*
 * Role type that adds no members of its own to its base object.
 */
using raldelio.data.objects;

namespace pbl_bizLibBpm_blb.classes.actions
{
  public class BpmActionActorRole : BaseObject
  {
    public BpmActionActorRole()
    {
    }
  }
}
