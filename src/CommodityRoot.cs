/*
 * Holds root-level settings read from a native Mdcs_CommodityRoot: exchange, names, trade
 * sessions, price-scale tiers, target codes, contract multiplier, currency, fee, tax, lot size,
 * category and Utc. Besides the managed TradeSessions and PriceScales arrays, Setup copies the
 * price-scale structs into an unmanaged block held in ptr_pricescale, which the finalizer releases
 * with FreeHGlobal. Because that field is [NonSerialized], OnDeserialized builds a new block from
 * the managed PriceScales.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;

namespace IxtaNia
{
    [Serializable]
    public class CommodityRoot
    {
        public string ExchangeAbbr;
        public string Abbr;
        public string Name;
        public TradeSessionItem[] TradeSessions;
        public PriceScaleItem[] PriceScales;
        public string TargetExchCode;
        public string TargetCommCode;
        public double ContractMultiplier;
        public string Currency;
        public double Fee;
        public double TransactionTax;
        public int BoardLot;
        public CommodityCategory Category;
        public Int16 Utc;

        /// <summary>
        /// Unmanaged block of Mdcm_PriceScale_Item structs laid back to back, one per PriceScales
        /// entry; this object owns it.
        /// </summary>
        [NonSerialized]
        internal IntPtr ptr_pricescale;

        #region class
        /// <summary>
        /// One session, given as an open minute value and a close minute value copied from the
        /// native item.
        /// </summary>
        [Serializable]
        public class TradeSessionItem
        {
            public int OpenMinute;
            public int CloseMinute;

            public TradeSessionItem()
            { ;}
            internal TradeSessionItem(Mdcm_TradeSession_Item obj)
            {
                OpenMinute = obj.OpenMinute;
                CloseMinute = obj.CloseMinute;
            }
            public override string ToString()
            {
                return string.Format("{0},{1}", OpenMinute, CloseMinute);
            }
        }
        /// <summary>
        /// One price-scale tier; ToString shows its step as MinMovement times the fraction
        /// Numerator/Denominator.
        /// </summary>
        [Serializable]
        public class PriceScaleItem
        {
            public double ScopeMin;
            public double ScopeMax;
            public ScopeMode ScopeMode;
            public int Numerator;
            public int Denominator;
            public int MinMovement;
            public int ShowDenominator;
            public int ShowMinMovement;

            public PriceScaleItem()
            { ;}
             internal PriceScaleItem(Mdcm_PriceScale_Item obj)
            {
                ScopeMin = obj.ScopeMin;
                ScopeMax = obj.ScopeMax;
                ScopeMode = obj.ScopeMode;
                Numerator = obj.Numerator;
                Denominator = obj.Denominator;
                MinMovement = obj.MinMovement;
                ShowDenominator = obj.ShowDenominator;
                ShowMinMovement = obj.ShowMinMovement;
           }

            public override string ToString()
            {
                // For example, Always with MinMovement 1 and 1/4 prints "1x0.25(1/4)". LxGEn
                // prints the range as min<V<=max and LExGn as min<=V<max, so the mode decides
                // which end is inclusive. Any other mode falls back to the type name.
                switch (ScopeMode)
                {
                    case ScopeMode.Always:
                        return string.Format("{0}x{1}({2}/{3})", MinMovement, (double)Numerator/ (double)Denominator, Numerator, Denominator); break;
                    case ScopeMode.LxGEn:
                        return string.Format("{0}<V<={1} {2}x{3}({4}/{5})", ScopeMin, ScopeMax, MinMovement, (double)Numerator / (double)Denominator, Numerator, Denominator); break;
                    case ScopeMode.LExGn:
                        return string.Format("{0}<=V<{1} {2}x{3}({4}/{5})", ScopeMin, ScopeMax, MinMovement, (double)Numerator / (double)Denominator, Numerator, Denominator); break;

                    default:
                        return base.ToString();
                    
                }
                
            }
        }
        #endregion

        public CommodityRoot()
        { ;}
        ~CommodityRoot()
        {
            // Runs when the object is collected and frees the unmanaged price-scale block.
            if (ptr_pricescale != null)
            {
                Marshal.FreeHGlobal(ptr_pricescale);
               
            }
        }
        internal CommodityRoot(IntPtr pCommodityRoot)
        {
            Setup(pCommodityRoot);
        }

        internal void Setup(IntPtr pCommodityRoot)
        {
            Mdcs_CommodityRoot commodityRoot = (Mdcs_CommodityRoot)Marshal.PtrToStructure(pCommodityRoot, typeof(Mdcs_CommodityRoot));
            ExchangeAbbr = commodityRoot.ExchangeAbbr;
            Abbr = commodityRoot.Abbr;
            Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(commodityRoot.Name));
            // Counts come from the native struct, and only that many entries of each of its arrays
            // are copied into new managed items.
            TradeSessionItem[] TradeSessions = new TradeSessionItem[commodityRoot.TradeSessionCount];
            for (int i = 0; i < commodityRoot.TradeSessionCount; i++)
                TradeSessions[i] = new TradeSessionItem(commodityRoot.TradeSessions[i]);
            this.TradeSessions = TradeSessions;
            PriceScaleItem[] PriceScales = new PriceScaleItem[commodityRoot.PriceScaleCount];
            for (int i = 0; i < commodityRoot.PriceScaleCount; i++)
                PriceScales[i] = new PriceScaleItem(commodityRoot.PriceScales[i]);
            this.PriceScales = PriceScales;

            // The block is sized as the marshaled item size times PriceScaleCount, so three tiers
            // take three struct sizes, and each struct is written at its offset. With no tiers
            // nothing is allocated.
            if (commodityRoot.PriceScaleCount > 0)
            {
                ptr_pricescale = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Mdcm_PriceScale_Item)) * commodityRoot.PriceScaleCount);

                Int64 ptr = ptr_pricescale.ToInt64();
                for (int i = 0; i < commodityRoot.PriceScaleCount; ++i)
                {
                    // fDeleteOld is false because the freshly allocated memory holds no earlier
                    // structure to release.
                    Marshal.StructureToPtr(commodityRoot.PriceScales[i], new IntPtr(ptr), false);
                    ptr += Marshal.SizeOf(typeof(Mdcm_PriceScale_Item));
                }

            }

            TargetExchCode = commodityRoot.TargetExchCode;
            TargetCommCode = commodityRoot.TargetCommCode;
            ContractMultiplier = commodityRoot.ContractMultiplier;
            Currency = commodityRoot.Currency;
            Fee = commodityRoot.Fee;
            TransactionTax = commodityRoot.TransactionTax;
            BoardLot = commodityRoot.BoardLot;
            Category = commodityRoot.Category;
            Utc = commodityRoot.Utc;
        }
        /// <summary>
        /// 反序列化後的複本自行配置價位階梯,不與原物件共用
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // No tiers means no allocation, so ptr_pricescale keeps its default.
            if (PriceScales == null || PriceScales.Length == 0)
                return;
            ptr_pricescale = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Mdcm_PriceScale_Item)) * PriceScales.Length);
            Int64 ptr = ptr_pricescale.ToInt64();
            foreach (PriceScaleItem item in PriceScales)
            {
                // Builds a native struct from each managed item field by field, the reverse of the
                // PriceScaleItem constructor, and writes it at the next stride.
                Mdcm_PriceScale_Item obj = new Mdcm_PriceScale_Item();
                obj.ScopeMin = item.ScopeMin;
                obj.ScopeMax = item.ScopeMax;
                obj.ScopeMode = item.ScopeMode;
                obj.Numerator = item.Numerator;
                obj.Denominator = item.Denominator;
                obj.MinMovement = item.MinMovement;
                obj.ShowDenominator = item.ShowDenominator;
                obj.ShowMinMovement = item.ShowMinMovement;
                Marshal.StructureToPtr(obj, new IntPtr(ptr), false);
                ptr += Marshal.SizeOf(typeof(Mdcm_PriceScale_Item));
            }
        }
        public override string ToString()
        {
            return string.Format("{0},{1},{2}", ExchangeAbbr, Abbr, Name);
        }
    }
}
