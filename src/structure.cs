namespace IxtaNia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 商品資料結構 (舊版)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Commodity
    {
        /// <summary>
        /// ByValTStr with SizeConst 24 is an inline 24-byte buffer converted through the system
        /// ANSI code page. A longer string is cut to leave room for the terminating zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string CommodityCode;
        /// <summary>
        /// This field is kept as raw bytes, so no ANSI code-page conversion is applied. The
        /// unmarshaled array is always 96 long, and the text ends at the first zero byte if there
        /// is one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96, ArraySubType = UnmanagedType.U1)]
        public byte[] CommodityName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeExchAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TradeCommCode;
        /// <summary>
        /// Enums marshal as their 4-byte underlying int, so a number other than 1 or 2 arrives
        /// unchanged.
        /// </summary>
        public CommodityCategory CommodityCategory;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string CommodityRootAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;
        public int CreateDate;
        public int ExpireDate;
        public int DeliveryYM;
        public DataType RealtimeDataType;
        public DataType HistoryDataType;
        /// <summary>
        /// With Pack = 4, CommodityCategory is at 208, CreateDate at 308, the DataType fields at
        /// 320 and 324, StrikePrice at 328 and CategoryCondition at 336. That makes 340 bytes, the
        /// stride for a Mdcm_Commodity array.
        /// </summary>
        public double StrikePrice;
        public CommodityCategoryCondition CategoryCondition;
    }

    /// <summary>
    /// 商品根 (舊版)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_CommodityRoot
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Exch;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;
        public CommodityCategory Category;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36, ArraySubType = UnmanagedType.U1)]
        public byte[] Name;
        /// <summary>
        /// Name is 36 bytes, so DailyLimit lands at offset 88, and the struct totals 260 bytes.
        /// </summary>
        public double DailyLimit;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Currency;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;
        public ContractMode ContractMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TargetExchAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TargetCommCode;
    }

    /// <summary>
    /// 交易所 (舊版)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Exchange
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48, ArraySubType = UnmanagedType.U1)]
        public byte[] Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;
    }

    /// <summary>
    /// 休假檔,一年 12 個月,每月 31 天。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Holiday
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;
        public ushort Year;
        /// <summary>
        /// HolidayFlag is byte-based, matching U1, so the grid is 372 bytes starting at offset 26,
        /// after the 2-byte Year. Every month gets 31 slots, so days a month lacks still take one,
        /// and NotExist (0) is the flag defined for such dates.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12 * 31, ArraySubType = UnmanagedType.U1)]
        public HolidayFlag[] Flag;
    }

    /// <summary>
    /// 價位階梯,升降單位為 MinMovement * Numerator / Denominator。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_PriceScale_Item
    {
        /// <summary>
        /// Items are 40 bytes, with fields at 0, 8, 16, 20, 24, 28, 32 and 36. The step MinMovement
        /// * Numerator / Denominator with 5, 1 and 100 is 0.05 in double arithmetic, but in int
        /// arithmetic it is 0. A Denominator of 0 throws in int arithmetic.
        /// </summary>
        public double ScopeMin;
        public double ScopeMax;
        /// <summary>
        /// Whether ScopeMin and ScopeMax belong to this item follows ScopeMode: LxGEn excludes the
        /// lower bound and includes the upper, and LExGn does the reverse.
        /// </summary>
        public ScopeMode ScopeMode;
        public int Numerator;
        public int Denominator;
        public int MinMovement;
        public int ShowDenominator;
        public int ShowMinMovement;
    }

    /// <summary>
    /// 一個區間,格式是 HHmm -> HHmm。
    /// <para>
    /// 分鐘一律使用 HH * 60 + mm 的方式計算,故 HH 可能等於 24,這時 mm 是 0,例如 2400 分鐘。
    /// </para>
    /// <para>
    /// 遞延交易的報價有兩個 Session,詳細時間可參考:
    /// <a
    /// href="http://www.taifex.com.tw/file/taifex/Chinese/7/7_10_01_22.pdf">
    /// 臺灣期貨交易所:台股期貨指數遞延交易
    /// </a>
    /// </para>
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_TradeSession_Item
    {
        /// <summary>
        /// 開始時間,以分鐘來表示,每日零時起算。
        /// </summary>
        public int OpenMinute;

        /// <summary>
        /// 結束時間,以分鐘來表示,每日零時起算。
        /// </summary>
        public int CloseMinute;
    }

    /// <summary>
    /// C# structs are sequential by default. Six pointers make 24 bytes in a 32-bit process and 48
    /// in a 64-bit one, and copying copies only the addresses.
    /// </summary>
    internal struct Mdcs_AnnounceCommon
    {
        public System.IntPtr Title;
        public System.IntPtr Date;
        public System.IntPtr Time;
        public System.IntPtr Version;
        public System.IntPtr Grades;
        public System.IntPtr Text;
    }

    internal struct Mdcs_AnnounceLogin
    {
        public System.IntPtr Title;
        public System.IntPtr Condition;
        public System.IntPtr ExpDate;
        public System.IntPtr Version;
        public System.IntPtr Grades;
        public System.IntPtr x64QuoteDownLoad;
        public System.IntPtr x64TradeDownLoad;
        public System.IntPtr x86QuoteDownLoad;
        public System.IntPtr x86TradeDownLoad;
        public System.IntPtr Text;
    }

    /// <summary>
    /// 商品資料結構
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_Commodity
    {
        /// <summary>
        /// 交易所代碼
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;
        /// <summary>
        /// 商品代碼
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Code;
        /// <summary>
        /// 商品名稱
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 96, ArraySubType = UnmanagedType.U1)]
        public byte[] Name;
        /// <summary>
        /// 商品根代碼
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string CommRootAbbr;
        /// <summary>
        /// 交割年月,大盤:201609 類股:2016090
        /// </summary>
        public int DeliveryYM;
        /// <summary>
        /// 商品原始合約日期,格式YYYYMMDD。
        /// <para>DeliveryYM是期貨月份的真正年月,而此欄位則是系統定義出來的。</para>
        /// </summary>
        public int OrgContractDate;
        /// <summary>
        /// 商品建立日期,格式YYYYMMDD,
        /// <para>DeliveryYM是期貨月份的真正年月,而此欄位則是系統定義出來的。</para>
        /// </summary>
        public int CreateDate;
        /// <summary>
        /// 交割日,臺股指數類的商品可能無此日期。
        /// </summary>
        public int SettlementDate;
        /// <summary>
        /// 第一通知到期日,臺股指數類的商品可能無此日期。
        /// </summary>
        public int NoticeDate1;
        /// <summary>
        /// 第二通知到期日,臺股指數類的商品可能無此日期。
        /// </summary>
        public int NoticeDate2;
        /// <summary>
        /// 最後到期日,顯示契約規格上的最後到期日。
        /// </summary>
        public int ExpireDate;
        /// <summary>
        /// 結算日,原本顯示的是契約規格上的最後到期日,但現在有接軌後到 12 時 ~ 13 時時而有休市,
        /// <para>造成假若 13:45 時選擇權結算,但期貨不會結算。</para>
        /// <para>故提出此欄位,如此可在結算執行上將選擇權與期貨分開。</para>
        /// </summary>
        public int LastTradingday;
        /// <summary>
        /// 商品類型
        /// </summary>
        public CommodityCategory Category;
        /// <summary>
        /// 每一口成交量,或者是交易單位,通常該值為 1。
        /// </summary>
        public int BoardLot;
        /// <summary>
        /// 如果是選擇權,則為選擇權的履約價,其它類型則無此欄位
        /// </summary>
        public double StrikePrice;
        /// <summary>
        /// 商品類型細項
        /// </summary>
        public CommodityCategoryCondition CategoryCondition;
    }

    /// <summary>
    /// 商品資料回應
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_CommodityResponse
    {
        /// <summary>
        /// Each count gives the number of elements at the pointer after it, and element i is at
        /// pointer + i * Marshal.SizeOf(element). For Exchange with 144-byte Mdcm_Exchange items,
        /// element 2 starts 288 bytes in.
        /// </summary>
        public int ErrorCode;
        /// <summary>
        /// C 語言的 char 指標
        /// </summary>
        public System.IntPtr ErrorMessage;
        /// <summary>
        /// 交易所的數量
        /// </summary>
        public int ExchangeCount;
        /// <summary>
        /// Mdcm_Exchange 陣列,型別為 Mdcm_Exchange*
        /// </summary>
        public System.IntPtr Exchange;
        /// <summary>
        /// 商品根資料數量
        /// </summary>
        public int CommodityRootCount;
        /// <summary>
        /// Mdcm_CommodityRoot 陣列,型別為 Mdcm_CommodityRoot*
        /// </summary>
        public System.IntPtr CommodityRoot;
        /// <summary>
        /// 商品資料數量
        /// </summary>
        public int CommodityCount;
        /// <summary>
        /// Mdcm_Commodity 陣列,型別為 Mdcm_Commodity*
        /// </summary>
        public System.IntPtr Commodity;
    }

    /// <summary>
    /// 商品根
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_CommodityRoot
    {
        /// <summary>
        /// 交易所代碼
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;
        /// <summary>
        /// 商品根代碼  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;
        /// <summary>
        /// 中文簡稱說明  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36, ArraySubType = UnmanagedType.U1)]
        public byte[] Name;
        /// <summary>
        /// 交易時段數量,目前為2。  
        /// </summary>
        public int TradeSessionCount;
        /// <summary>
        /// 商品價位階梯數量，最大值為8。則第n點的升降單位為是 PriceScales[n].Unit 。  
        /// </summary>
        public int PriceScaleCount;
        /// <summary>
        /// 交易時段，目前為2。  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Mdcm_TradeSession_Item[] TradeSessions;
        /// <summary>
        /// 商品價位階梯，最大值為8。則第n點的升降單位為是 PriceScales[n].Unit 。  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public Mdcm_PriceScale_Item[] PriceScales;
        /// <summary>
        /// PriceScales has 16 slots and TradeSessions 8. Read only the first PriceScaleCount and
        /// TradeSessionCount entries.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TargetExchCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TargetCommCode;
        /// <summary>
        /// Pack = 4 puts this double at offset 852, which is not a multiple of 8, so the native
        /// struct must use the same 4-byte packing. For reference, TradeSessions sits at 92 (8
        /// items of 8 bytes) and PriceScales at 156 (16 items of 40 bytes). After those come
        /// TargetExchCode at 796 and TargetCommCode at 820.
        /// </summary>
        public double ContractMultiplier;
        /// <summary>
        /// 幣別  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Currency;
        /// <summary>
        /// 手續費
        /// </summary>
        public double Fee;
        /// <summary>
        /// 交易稅
        /// </summary>
        public double TransactionTax;
        /// <summary>
        /// 交易單位
        /// </summary>
        public int BoardLot;
        /// <summary>
        /// 商品分類
        /// </summary>
        public CommodityCategory Category;
        /// <summary>
        /// UTC 時區
        /// </summary>
        public short Utc;
    }

    /// <summary>
    /// 連續月商品回應
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_ContinuousResponse
    {
        /// <summary>
        /// Commodity holds CommodityCount Mdcm_Commodity items of 340 bytes, so item 3 starts 1020
        /// bytes in.
        /// </summary>
        public int ErrorCode;
        /// <summary>
        /// C 語言的 char 指標
        /// </summary>
        public System.IntPtr ErrorMessage;
        /// <summary>
        /// 連續月商品數量
        /// </summary>
        public int CommodityCount;
        /// <summary>
        /// Mdcm_Commodity 陣列,型別為 Mdcm_Commodity*
        /// </summary>
        public System.IntPtr Commodity;
    }

    /// <summary>
    /// This struct is 76 bytes (24 + 48 + 4), unlike Mdcm_Exchange at 144. An array of one cannot
    /// be stepped with the other's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_Exchange
    {
        /// <summary>
        /// 交易所代碼
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;
        /// <summary>
        /// 中文簡稱說明 
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 48, ArraySubType = UnmanagedType.U1)]
        public byte[] Name;
        /// <summary>
        /// 委託類型
        /// </summary>
        public ExchOrderType OrderType;
    }

    /// <summary>
    /// 歷史資料回應
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_HistoryResponse
    {
        /// <summary>
        /// RespDataType picks the element type behind pData, so the stride must come from that
        /// type. Count is unsigned, and above int.MaxValue a cast to int turns negative.
        /// </summary>
        public int ErrorCode;
        /// <summary>
        /// C 語言的 char 指標
        /// </summary>
        public System.IntPtr ErrorMessage;
        /// <summary>
        /// 對應 Mdcs_Response_DataType
        /// </summary>
        public ResponseDataType RespDataType;
        /// <summary>
        /// Depends on MDCPI.Mdcs_Response_DataType.
        /// <para>實際型態爲 IxtaNia.Mdcs_Tick/IxtaNia.Mdcs_Depth/IxtaNia.Mdcs_Candlestick</para>
        /// <para>請使用 Marshal.PtrToStructure(IntPtr ptr, Type structureType) 轉換。</para>
        /// </summary>
        public System.IntPtr pData;
        /// <summary>
        /// pData 元素個數
        /// </summary>
        public uint Count;
    }

    /// <summary>
    /// With Pack = 4 the offsets are _flag 0, TsState 8, TradingDay 12, the five prices 16 to 56,
    /// PreOpenInterest 56, the reserve 60, ClosePrice 64 and ReferencePrice 72, giving 80 bytes.
    /// Inserting, removing or retyping a field moves every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct Mdcs_Quot_Basic
    {
        /// <summary>
        /// _flag must stay first. Its QuotColumnBasic bits carry the names of the fields that
        /// follow, but 0x100 is skipped: ClosePrice is 0x200 and ReferencePrice 0x400.
        /// </summary>
        public Mdcs_Quot_FlagBase<QuotColumnBasic> _flag;
        public TradeSessionState TsState;
        public int TradingDay;
        public double UpperLimitPrice;
        public double LowerLimitPrice;
        public double SettlementPrice;
        public double PreSettlementPrice;
        public double PreClosePrice;
        public uint PreOpenInterest;
        /// <summary>
        /// Reserve is for 8 byte alignment. Although the high level languages can access it, don't do it.
        /// </summary>
        int _Reserve1;
        /// <summary>
        /// ClosePrice starts at offset 64 only because of _Reserve1. Without it, Pack = 4 would
        /// place it at 60, and both trailing prices would be read four bytes off.
        /// </summary>
        public double ClosePrice;
        public double ReferencePrice;
    }

    /// <summary>
    /// 行情資料內容遮罩,T 為 QuotColumnBasic 等遮罩。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct Mdcs_Quot_FlagBase<T>
    {
        /// <summary>
        /// The wrapper is exactly the size of T, which is 8 bytes for the long-based masks such as
        /// QuotColumnBasic. That is why TsState in Mdcs_Quot_Basic sits at offset 8.
        /// </summary>
        public T Flag;
    }

    /// <summary>
    /// <para>
    /// 實際資料有五種型態:
    /// </para>
    /// <list type="">
    /// <item>Mdcs_Quot_Deal</item>
    /// <item>Mdcs_Quot_Deal_Extra</item>
    /// <item>Mdcs_Quot_Depth</item>
    /// <item>Mdcs_Quot_Depth_Extra</item>
    /// <item>Mdcs_Quot_Basic</item>
    /// </list>
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_QuotationPtr
    {
        /// <summary>
        /// Mdcs_Exchange
        /// </summary>
        public System.IntPtr Exchange;
        /// <summary>
        /// Mdcm_Commodity
        /// </summary>
        public System.IntPtr Commodity;
        /// <summary>
        /// Mdcs_Quot_Basic
        /// </summary>
        public System.IntPtr Basic;
        /// <summary>
        /// Mdcs_Quot_Deal
        /// </summary>
        public System.IntPtr Deal;
        /// <summary>
        /// Mdcs_Quot_Depth
        /// </summary>
        public System.IntPtr Depth;
        /// <summary>
        /// Mdcs_Quot_Deal_Extra
        /// </summary>
        public System.IntPtr Deal_Extra;
        /// <summary>
        /// Mdcs_Quot_Depth_Extra
        /// </summary>
        public System.IntPtr Depth_Extra;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_QuotationResponse
    {
        public int ErrorCode;
        /// <summary>
        /// C 語言的 char 指標
        /// </summary>
        public System.IntPtr ErrorMessage;
        /// <summary>
        /// Quotation holds QuotationCount Mdcs_QuotationPtr items. Each is seven pointers, 28 bytes
        /// in a 32-bit process and 56 in a 64-bit one, so take the stride from Marshal.SizeOf
        /// rather than a constant.
        /// </summary>
        public int QuotationCount;
        /// <summary>
        /// Mdcs_QuotationPtr 陣列型別為 Mdcs_QuotationPtr*
        /// </summary>
        public System.IntPtr Quotation;
    }

    /// <summary>
    /// Offsets are RequestId 0, ExchangeAbbr 4, CommodityCode 28, DataType 60, then 4-byte fields
    /// up to EndTime at 92, for 96 bytes. Condition's only member, Range, is 0, so a zeroed
    /// argument already selects the date-time range query.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_RequestArgument
    {
        public uint RequestId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string CommodityCode;
        public DataType DataType;
        public DockMode DockMode;
        public int Realtime;
        public int DockValue;
        public Condition Condition;
        public int StartDate;
        public int StartTime;
        public int EndDate;
        public int EndTime;

    }
}
