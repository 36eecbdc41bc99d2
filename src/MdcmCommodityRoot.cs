/*
 * Holds a commodity root's settings read from a native Mdcm_CommodityRoot struct, along with the
 * session it was created for. Setup copies every field directly except Name, which is decoded as
 * UTF-8 from its byte field after ApiEntry.FixNull. Exch and ExchangeAbbr are read from two
 * separate struct fields.
 */
using System;
using System.Text;

namespace IxtaNia
{
    class MdcmCommodityRoot
    {
        /// <summary>
        /// The session passed to the constructor; Setup does not read it.
        /// </summary>
        internal VelreniaSession conn_;

        internal MdcmCommodityRoot(VelreniaSession conn, IntPtr pCommodityRoot)
        {
            conn_ = conn;
            Setup(pCommodityRoot);
        }

        internal void Setup(IntPtr pCommodityRoot)
        {
            Mdcm_CommodityRoot commodityRoot = (Mdcm_CommodityRoot)System.Runtime.InteropServices.Marshal.PtrToStructure(pCommodityRoot, typeof(Mdcm_CommodityRoot));
            Exch = commodityRoot.Exch;
            Abbr = commodityRoot.Abbr;
            Category = commodityRoot.Category;
            // The only field that needs decoding; every other value is assigned straight from the
            // struct.
            Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(commodityRoot.Name));
            DailyLimit = commodityRoot.DailyLimit;
            ExchangeAbbr = commodityRoot.ExchangeAbbr;
            HolidayAbbr = commodityRoot.HolidayAbbr;
            Currency = commodityRoot.Currency;
            TradeSessionAbbr = commodityRoot.TradeSessionAbbr;
            PriceScaleAbbr = commodityRoot.PriceScaleAbbr;
            ContractMode = commodityRoot.ContractMode;
            TargetExchAbbr = commodityRoot.TargetExchAbbr;
            TargetCommCode = commodityRoot.TargetCommCode;
        }
        public string Exch { get; internal set; }
        public string Abbr { get; internal set; }
        public CommodityCategory Category { get; internal set; }
        public string Name { get; internal set; }
        public double DailyLimit { get; internal set; }
        public string ExchangeAbbr { get; internal set; }
        public string HolidayAbbr { get; internal set; }
        public string Currency { get; internal set; }
        public string TradeSessionAbbr { get; internal set; }
        public string PriceScaleAbbr { get; internal set; }
        public ContractMode ContractMode { get; internal set; }
        public string TargetExchAbbr { get; internal set; }
        public string TargetCommCode { get; internal set; }
    }
}
