namespace Ixdalin.VALVOZA.Synchronization.Extensions
{
}

namespace Ixdalin.VALVOZA.Synchronization.Exceptions
{
}

namespace Ixdalin.VALVOZA.Synchronization.Helpers
{
}
