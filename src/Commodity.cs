/*
 * Describes one contract as copied from a native Mdcs_Commodity struct: its identifiers, root
 * abbreviation, delivery month, several dates, category, lot size, strike price and category
 * condition. Setup copies each field, decoding Name as UTF-8 after ApiEntry.FixNull and converting
 * each numeric date with ApiEntry.YYYYMMDDtoDate.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace IxtaNia
{
    [Serializable]
    public class Commodity

    {
        public string ExchangeAbbr;
        public string Code;
        public string Name;
        public string CommRootAbbr;
        public int DeliveryYM; //  delivery （YYYYMM）
        public DateTime OrgContractDate;
        public DateTime CreateDate;        
        public DateTime SettlementDate;
        public DateTime NoticeDate1;
        public DateTime NoticeDate2;
        public DateTime ExpireDate;
        public DateTime LastTradingday;
        public CommodityCategory Category;
        public int BoardLot;
        public double StrikePrice { get; internal set; }
        public CommodityCategoryCondition CategoryCondition { get; internal set; }



        public Commodity()
        { ;}
        /// <summary>
        /// Setup can also be called again later to refill an existing instance from another struct.
        /// </summary>
        internal Commodity(IntPtr pCommodity)
        {
            Setup(pCommodity);
        }
        internal void Setup(IntPtr pCommodity)
        {
            Mdcs_Commodity commodity = (Mdcs_Commodity)Marshal.PtrToStructure(pCommodity, typeof(Mdcs_Commodity));
            ExchangeAbbr = commodity.ExchangeAbbr;
            Code = commodity.Code;
            // Unlike the other string fields, Name comes from a byte field and is decoded as
            // UTF-8.
            Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(commodity.Name));
            CommRootAbbr = commodity.CommRootAbbr;
            DeliveryYM = commodity.DeliveryYM;
            OrgContractDate = ApiEntry.YYYYMMDDtoDate(commodity.OrgContractDate);
            CreateDate = ApiEntry.YYYYMMDDtoDate(commodity.CreateDate);
            SettlementDate = ApiEntry.YYYYMMDDtoDate(commodity.SettlementDate);
            NoticeDate1 = ApiEntry.YYYYMMDDtoDate(commodity.NoticeDate1);
            NoticeDate2 = ApiEntry.YYYYMMDDtoDate(commodity.NoticeDate2);
            ExpireDate = ApiEntry.YYYYMMDDtoDate(commodity.ExpireDate);
            LastTradingday = ApiEntry.YYYYMMDDtoDate(commodity.LastTradingday);
            Category = commodity.Category;
            BoardLot = commodity.BoardLot;
            StrikePrice = commodity.StrikePrice;
            CategoryCondition = commodity.CategoryCondition;

        }

        public override string ToString()
        {
            // A comma inside any of the three fields makes this comma-joined output ambiguous.
            return string.Format("{0},{1},{2}", ExchangeAbbr, Code, Name);
        }
    }
}
