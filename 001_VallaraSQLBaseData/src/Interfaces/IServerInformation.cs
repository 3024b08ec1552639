/*
 * Exposes one read-only flag; MessageGetServerInformationOut holds a list of these.
 */
namespace Vallara.SQLBase.Data.Interfaces
{
    public interface IServerInformation
    {
        bool HasExtended { get; }
    }
}
