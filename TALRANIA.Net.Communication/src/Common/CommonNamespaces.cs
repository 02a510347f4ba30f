// Namespaces that IQP_QuoteEntity.cs imports; nothing is declared in them yet.
namespace TALRANIA.Net.Common.Data
{
}

namespace TALRANIA.Net.Common.Modal
{
}

namespace TALRANIA.Net.Common.MsgControl
{
}
