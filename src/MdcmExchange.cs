/*
 * Holds an exchange's abbreviation, UTF-8-decoded name, and holiday, trade-session and price-scale
 * abbreviations, read from a native Mdcm_Exchange struct. The session the exchange was created for
 * is kept in conn_.
 */
using System;
using System.Text;

namespace IxtaNia
{
    class MdcmExchange
    {
        internal VelreniaSession conn_;

        internal MdcmExchange(VelreniaSession conn, IntPtr pExchange)
        {
            conn_ = conn;
            Setup(pExchange);
        }

        internal void Setup(IntPtr pExchange)
        {
            Mdcm_Exchange exchange = (Mdcm_Exchange)System.Runtime.InteropServices.Marshal.PtrToStructure(pExchange, typeof(Mdcm_Exchange));
            Abbr = exchange.Abbr;
            // FixNull runs on the raw name bytes before UTF-8 decoding, the same way as in the
            // other Setup methods.
            Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(exchange.Name));
            HolidayAbbr = exchange.HolidayAbbr;
            TradeSessionAbbr = exchange.TradeSessionAbbr;
            PriceScaleAbbr = exchange.PriceScaleAbbr;
        }
        public string Abbr { get; internal set; }
        public string Name { get; internal set; }
        public string HolidayAbbr { get; internal set; }
        public string TradeSessionAbbr { get; internal set; }
        public string PriceScaleAbbr { get; internal set; }
    }
}
