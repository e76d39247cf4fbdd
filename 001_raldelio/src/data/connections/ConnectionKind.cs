/*
 * Lists the transports and providers a connection can use: local and remote files, FTP-family
 * transfer, mail protocols and database clients.
 */
namespace raldelio.data.connections
{
    public enum ConnectionKind
    {
        None = 0,
        Undefined = None,
        Any = 1,
        FileLocal = 2,
        FileRemote = 3,
        Ftp = 4,
        SFtp = 5,
        Scp = 6,
        SCp = Scp,
        Pop3 = 7,
        Smtp = 8,
        Imap = 9,
        OleDb = 10,
        SqlClient = 11,
        SqlClientEntity = 12
    }
}
