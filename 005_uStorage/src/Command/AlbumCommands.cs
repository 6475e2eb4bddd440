using uStorage.Data;

namespace uStorage.Command
{
}
