/*
 * Holds one commodity's data as read from a native Mdcm_Commodity struct, together with the
 * VelreniaSession it was created for. Setup copies the exchange and commodity codes, the trade
 * exchange and code, and the root, holiday, price-scale and trade-session abbreviations. It
 * decodes the name as UTF-8 after ApiEntry.FixNull and converts the create and expire dates with
 * ApiEntry.YYYYMMDDtoDate. The delivery month, realtime and history data types, strike price and
 * category condition are taken as they are. Every property has an internal setter, so code outside
 * the assembly can only read it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace IxtaNia
{
    class MdcmCommodity
    {
        /// <summary>
        /// The session passed to the constructor; Setup does not use it.
        /// </summary>
        internal VelreniaSession conn_;

        internal MdcmCommodity(VelreniaSession conn, IntPtr pCommodity)
        {
            conn_ = conn;
            // conn_ is set before Setup runs, and Setup can be called again to refill the
            // properties from another struct.
            Setup(pCommodity);
        }

        internal void Setup(IntPtr pCommodity)
        {
            Mdcm_Commodity commodity = (Mdcm_Commodity)Marshal.PtrToStructure(pCommodity, typeof(Mdcm_Commodity));
            ExchangeAbbr = commodity.ExchangeAbbr;
            CommodityCode = commodity.CommodityCode;
            CommodityName = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(commodity.CommodityName));
            TradeExchAbbr = commodity.TradeExchAbbr;
            TradeCommCode = commodity.TradeCommCode;
            CommodityCategory = commodity.CommodityCategory;
            CommodityRootAbbr = commodity.CommodityRootAbbr;
            HolidayAbbr = commodity.HolidayAbbr;
            PriceScaleAbbr = commodity.PriceScaleAbbr;
            TradeSessionAbbr = commodity.TradeSessionAbbr;
            CreateDate = ApiEntry.YYYYMMDDtoDate(commodity.CreateDate);
            ExpireDate = ApiEntry.YYYYMMDDtoDate(commodity.ExpireDate);
            DeliveryYM = commodity.DeliveryYM;
            RealtimeDataType = commodity.RealtimeDataType;
            HistoryDataType = commodity.HistoryDataType;
            StrikePrice = commodity.StrikePrice;
            CategoryCondition = commodity.CategoryCondition;
        }
        public string ExchangeAbbr {get; internal set;}
        public string CommodityCode {get; internal set;}
        public string CommodityName { get; internal set; }
        public string TradeExchAbbr {get; internal set;}
        public string TradeCommCode { get; internal set;}
        public CommodityCategory CommodityCategory {get; internal set;}
        public string CommodityRootAbbr { get; internal set; }
        public string HolidayAbbr { get; internal set; }
        public string PriceScaleAbbr { get; internal set; }
        public string TradeSessionAbbr { get; internal set; }
        public DateTime CreateDate { get; internal set; }
        public DateTime ExpireDate { get; internal set; }
        public int DeliveryYM { get; internal set; } //  delivery （YYYYMM）
        /// <summary>
        /// Setup does not fill this property, so it keeps its default of 0 until something assigns
        /// it through the internal setter.
        /// </summary>
        public int DepthDeep { get; internal set; }

        public DataType RealtimeDataType { get; internal set; }
        public DataType HistoryDataType { get; internal set; }
    
        public double StrikePrice { get; internal set; }
        public CommodityCategoryCondition CategoryCondition { get; internal set; }
        
    }
}
