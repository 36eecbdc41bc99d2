/*
 * Holds one exchange's abbreviation, UTF-8-decoded name and order type, copied from a native
 * Mdcs_Exchange struct by Setup, which can also refill an existing instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;

namespace IxtaNia
{
    [Serializable]
    public class Exchange
    {
        public string Abbr;
        public string Name;
        public ExchOrderType OrderType;

        internal Exchange(IntPtr pExchange)
        {
            Setup(pExchange);
        }

        internal void Setup(IntPtr pExchange)
        {
            Mdcs_Exchange exchange = (Mdcs_Exchange)Marshal.PtrToStructure(pExchange, typeof(Mdcs_Exchange));
            Abbr = exchange.Abbr;
            Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(exchange.Name));
            OrderType = exchange.OrderType;

           
        }

        public override string ToString()
        {
            // The output is comma-joined, with OrderType printed through its enum ToString.
            return string.Format("{0},{1},{2}", Abbr, Name,OrderType);
        }
    }
}
