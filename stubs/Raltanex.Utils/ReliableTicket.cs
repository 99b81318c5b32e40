// Stand-in for the maker's Raltanex.Utils.Security.ReliableTicket (a donation-ticket check), written
// for this program. The maker's key and verifier are not here, so every ticket is refused.
using System.Xml.Linq;

namespace Raltanex.Utils.Security
{
    public class ReliableTicket
    {
        public XDocument VerifyTicket(XDocument ticket, string key)
        {
            return null;
        }
    }
}
