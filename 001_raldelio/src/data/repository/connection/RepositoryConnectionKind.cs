/*
 * Lists ways to connect to a repository; None is -1, so an unset field defaults to Local.
 */
namespace raldelio.data.repository.connection
{
    public enum RepositoryConnectionKind
    {
        None = -1,
        Local = 0,
        Remote = 1,
        Server = Remote,
        Ftp = 2,
        SFtp = 3,
        Scp = 4
    }
}
