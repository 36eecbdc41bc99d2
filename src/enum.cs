namespace IxtaNia
{
    /// <summary>
    /// 商品類型
    /// </summary>
    public enum CommodityCategory : int
    {
        /// <summary>
        /// 期貨
        /// </summary>
        Future = 1,
        /// <summary>
        /// 選擇權
        /// </summary>
        Option = 2
    }

    /// <summary>
    /// 商品類型細項
    /// </summary>
    public enum CommodityCategoryCondition : int
    {
        /// <summary>
        /// 無
        /// </summary>
        None = 0,
        /// <summary>
        /// 買權
        /// </summary>
        Call = 1,
        /// <summary>
        /// 賣權
        /// </summary>
        Put = 2
    }

    /// <summary>
    /// 歷史資料查詢條件
    /// </summary>
    public enum Condition : int
    {
        /// <summary>
        /// 依起訖日期時間查詢
        /// </summary>
        Range = 0
    }

    /// <summary>
    /// 連線狀態
    /// </summary>
    public enum ConnectionState : int
    {
        /// <summary>
        /// 斷線
        /// </summary>
        Disconnected = 0,
        /// <summary>
        /// 已連線
        /// </summary>
        Connected = 1,
        /// <summary>
        /// 登入失敗
        /// </summary>
        LoginFailed = 2
    }

    /// <summary>
    /// 合約模式
    /// </summary>
    public enum ContractMode : int
    {
        /// <summary>
        /// 月合約
        /// </summary>
        Monthly = 1,
        /// <summary>
        /// 週合約
        /// </summary>
        Weekly = 2
    }

    /// <summary>
    /// 資料類型
    /// </summary>
    public enum DataType : int
    {
        /// <summary>
        /// tick
        /// </summary>
        Tick = 1,
        /// <summary>
        /// 揭示
        /// </summary>
        Depth = 2,
        /// <summary>
        /// K棒
        /// </summary>
        Candlestick = 3
    }

    /// <summary>
    /// K棒的時間單位
    /// </summary>
    public enum DockMode : int
    {
        /// <summary>
        /// 分
        /// </summary>
        Minute = 1,
        /// <summary>
        /// 日
        /// </summary>
        Day = 2
    }

    /// <summary>
    /// 委託類型
    /// </summary>
    public enum ExchOrderType : int
    {
        /// <summary>
        /// 限價
        /// </summary>
        Limit = 1,
        /// <summary>
        /// 市價
        /// </summary>
        Market = 2
    }

    /// <summary>
    /// 休假檔的日期旗標
    /// </summary>
    public enum HolidayFlag : byte
    {
        /// <summary>
        /// 無此日期
        /// </summary>
        NotExist = 0,
        /// <summary>
        /// 工作日
        /// </summary>
        Workday = 1,
        /// <summary>
        /// 假日
        /// </summary>
        Holiday = 2
    }

    /// <summary>
    /// 相對於揭示價在買賣價格中的位置。
    /// </summary>
    public enum PriceInDepth : int
    {
        /// <summary>
        /// 未知
        /// <para></para>
        /// </summary>
        Unknow = 0,
        /// <summary>
        /// 表示內盤 0%。
        /// <para></para>
        /// </summary>
        Bid = 1,
        /// <summary>
        /// 表示內盤 <= 10%。
        /// <para></para>
        /// </summary>
        CloseBid = 2,
        /// <summary>
        /// 表示在買賣價格之間。
        /// <para></para>
        /// </summary>
        Between = 3,
        /// <summary>
        /// 表示外盤 <= 10%。
        /// <para></para>
        /// </summary>
        CloseAsk = 4,
        /// <summary>
        /// 表示外盤 0%。
        /// <para></para>
        /// </summary>
        Ask = 5
    }

    /// <summary>
    /// 揭示的行情資料內容遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotColumnBasic : long
    {
        /// <summary>
        /// 0x00000001
        /// </summary>
        TsState = 0x00000001,
        /// <summary>
        /// 0x00000002
        /// </summary>
        TradingDay = 0x00000002,
        /// <summary>
        /// 0x00000004
        /// </summary>
        UpperLimitPrice = 0x00000004,
        /// <summary>
        /// 0x00000008
        /// </summary>
        LowerLimitPrice = 0x00000008,
        /// <summary>
        /// 0x00000010
        /// </summary>
        SettlementPrice = 0x00000010,
        /// <summary>
        /// 0x00000020
        /// </summary>
        PreSettlementPrice = 0x00000020,
        /// <summary>
        /// 0x00000040
        /// </summary>
        PreClosePrice = 0x00000040,
        /// <summary>
        /// 0x00000080
        /// </summary>
        PreOpenInterest = 0x00000080,
        /// <summary>
        /// 0x00000200
        /// </summary>
        ClosePrice = 0x00000200,
        /// <summary>
        /// 0x00000400
        /// </summary>
        ReferencePrice = 0x0000400
    }

    /// <summary>
    /// 揭示的行情資料內容遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotColumnDeal : long
    {
        /// <summary>
        /// 0x00000001
        /// </summary>
        Date = 0x00000001,
        /// <summary>
        /// 0x00000002
        /// </summary>
        Time = 0x00000002,
        /// <summary>
        /// 0x00000004
        /// </summary>
        LastPrice = 0x00000004,
        /// <summary>
        /// 0x00000008
        /// </summary>
        OpenPrice = 0x00000008,
        /// <summary>
        /// 0x00000010
        /// </summary>
        TradeCondition = 0x00000010,
        /// <summary>
        /// 0x00000020
        /// </summary>
        Amount = 0x00000020,
        /// <summary>
        /// 0x00000040
        /// </summary>
        TotalAmount = 0x00000040,
        /// <summary>
        /// 0x00000080
        /// </summary>
        HighestPrice = 0x00000080,
        /// <summary>
        /// 0x00000100
        /// </summary>
        LowestPrice = 0x00000100,
        /// <summary>
        /// 0x00000200
        /// </summary>
        Volume = 0x00000200,
        /// <summary>
        /// 0x00000400
        /// </summary>
        TotalVolume = 0x00000400,
        /// <summary>
        /// 0x00000800
        /// </summary>
        OpenInterest = 0x00000800,
        /// <summary>
        /// 0x00001000
        /// </summary>
        OutStandingVolume = 0x00001000,
        /// <summary>
        /// 0x00002000
        /// </summary>
        PriceInDepth = 0x00002000,//Mdcm_PriceInDepth
        /// <summary>
        /// 0x00004000
        /// </summary>
        BidPrice = 0x00004000,
        /// <summary>
        /// 0x00008000
        /// </summary>
        AskPrice = 0x00008000,
        /// <summary>
        /// 0x00010000
        /// </summary>
        BidVolume = 0x00010000,
        /// <summary>
        /// 0x00020000
        /// </summary>
        AskVolume = 0x00020000,
    }

    /// <summary>
    /// 揭示的行情資料內容遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotColumnDealExtra : long
    {
        /// <summary>
        /// 0x00000001
        /// </summary>
        Date = 0x00000001,
        /// <summary>
        /// 0x00000002
        /// </summary>
        Time = 0x00000002,
        /// <summary>
        /// 0x00000004
        /// </summary>
        AskCount = 0x00000004,
        /// <summary>
        /// 0x00000008
        /// </summary>
        OpenAskCount = 0x00000008,
        /// <summary>
        /// 0x00000010
        /// </summary>
        BidCount = 0x00000010,
        /// <summary>
        /// 0x00000020
        /// </summary>
        OpenBidCount = 0x00000020,
        /// <summary>
        /// 0x00000080
        /// </summary>
        OpenInnVolume = 0x00000080,
        /// <summary>
        /// 0x00000040
        /// </summary>
        InnVolume = 0x00000040,
        /// <summary>
        /// 0x00000100
        /// </summary>
        OutVolume = 0x00000100,
        /// <summary>
        /// 0x00000200
        /// </summary>
        OpenOutVolume = 0x00000200
    }

    /// <summary>
    /// 揭示的行情資料內容遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotColumnDepth : long
    {
        /// <summary>
        /// 0x00000001
        /// </summary>
        Date = 0x00000001,
        /// <summary>
        /// 0x00000002
        /// </summary>
        Time = 0x00000002,
        /// <summary>
        /// 0x00000004
        /// </summary>
        BidPrice1 = 0x00000004,
        /// <summary>
        /// 0x00000004
        /// </summary>
        BidVolume1 = 0x00000004,
        /// <summary>
        /// 0x00000008
        /// </summary>
        AskPrice1 = 0x00000008,
        /// <summary>
        /// 0x00000008
        /// </summary>
        AskVolume1 = 0x00000008,
        /// <summary>
        /// 0x00000010
        /// </summary>
        BidPrice2 = 0x00000010,
        /// <summary>
        /// 0x00000010
        /// </summary>
        BidVolume2 = 0x00000010,
        /// <summary>
        /// 0x00000020
        /// </summary>
        AskPrice2 = 0x00000020,
        /// <summary>
        /// 0x00000020
        /// </summary>
        AskVolume2 = 0x00000020,
        /// <summary>
        /// 0x00000040
        /// </summary>
        BidPrice3 = 0x00000040,
        /// <summary>
        /// 0x00000040
        /// </summary>
        BidVolume3 = 0x00000040,
        /// <summary>
        /// 0x00000080
        /// </summary>
        AskPrice3 = 0x00000080,
        /// <summary>
        /// 0x00000080
        /// </summary>
        AskVolume3 = 0x00000080,
        /// <summary>
        /// 0x00000100
        /// </summary>
        BidPrice4 = 0x00000100,
        /// <summary>
        /// 0x00000100
        /// </summary>
        BidVolume4 = 0x00000100,
        /// <summary>
        /// 0x00000200
        /// </summary>
        AskPrice4 = 0x00000200,
        /// <summary>
        /// 0x00000200
        /// </summary>
        AskVolume4 = 0x00000200,
        /// <summary>
        /// 0x00000400
        /// </summary>
        BidPrice5 = 0x00000400,
        /// <summary>
        /// 0x00000400
        /// </summary>
        BidVolume5 = 0x00000400,
        /// <summary>
        /// 0x00000800
        /// </summary>
        AskPrice5 = 0x00000800,
        /// <summary>
        /// 0x00000800
        /// </summary>
        AskVolume5 = 0x00000800,
        /// <summary>
        /// 0x00001000
        /// </summary>
        BidPrice6 = 0x00001000,
        /// <summary>
        /// 0x00001000
        /// </summary>
        BidVolume6 = 0x00001000,
        /// <summary>
        /// 0x00002000
        /// </summary>
        AskPrice6 = 0x00002000,
        /// <summary>
        /// 0x00002000
        /// </summary>
        AskVolume6 = 0x00002000,
        /// <summary>
        /// 0x00004000
        /// </summary>
        BidPrice7 = 0x00004000,
        /// <summary>
        /// 0x00004000
        /// </summary>
        BidVolume7 = 0x00004000,
        /// <summary>
        /// 0x00008000
        /// </summary>
        AskPrice7 = 0x00008000,
        /// <summary>
        /// 0x00008000
        /// </summary>
        AskVolume7 = 0x00008000,
        /// <summary>
        /// 0x00010000
        /// </summary>
        BidPrice8 = 0x00010000,
        /// <summary>
        /// 0x00010000
        /// </summary>
        BidVolume8 = 0x00010000,
        /// <summary>
        /// 0x00020000
        /// </summary>
        AskPrice8 = 0x00020000,
        /// <summary>
        /// 0x00020000
        /// </summary>
        AskVolume8 = 0x00020000,
        /// <summary>
        /// 0x00040000
        /// </summary>
        BidPrice9 = 0x00040000,
        /// <summary>
        /// 0x00040000
        /// </summary>
        BidVolume9 = 0x00040000,
        /// <summary>
        /// 0x00080000
        /// </summary>
        AskPrice9 = 0x00080000,
        /// <summary>
        /// 0x00080000
        /// </summary>
        AskVolume9 = 0x00080000,
        /// <summary>
        /// 0x00100000
        /// </summary>
        BidPrice10 = 0x00100000,
        /// <summary>
        /// 0x00100000
        /// </summary>
        BidVolume10 = 0x00100000,
        /// <summary>
        /// 0x00200000
        /// </summary>
        AskPrice10 = 0x00200000,
        /// <summary>
        /// 0x00200000
        /// </summary>
        AskVolume10 = 0x00200000,
        /// <summary>
        /// 0x00400000
        /// </summary>
        BidPrice11 = 0x00400000,
        /// <summary>
        /// 0x00400000
        /// </summary>
        BidVolume11 = 0x00400000,
        /// <summary>
        /// 0x00800000
        /// </summary>
        AskPrice11 = 0x00800000,
        /// <summary>
        /// 0x00800000
        /// </summary>
        AskVolume11 = 0x00800000,
        /// <summary>
        /// 0x01000000
        /// </summary>
        BidPrice12 = 0x01000000,
        /// <summary>
        /// 0x01000000
        /// </summary>
        BidVolume12 = 0x01000000,
        /// <summary>
        /// 0x02000000
        /// </summary>
        AskPrice12 = 0x02000000,
        /// <summary>
        /// 0x02000000
        /// </summary>
        AskVolume12 = 0x02000000,
        /// <summary>
        /// 0x04000000
        /// </summary>
        BidPrice13 = 0x04000000,
        /// <summary>
        /// 0x04000000
        /// </summary>
        BidVolume13 = 0x04000000,
        /// <summary>
        /// 0x08000000
        /// </summary>
        AskPrice13 = 0x08000000,
        /// <summary>
        /// 0x08000000
        /// </summary>
        AskVolume13 = 0x08000000,
        /// <summary>
        /// 0x10000000
        /// </summary>
        BidPrice14 = 0x10000000,
        /// <summary>
        /// 0x10000000
        /// </summary>
        BidVolume14 = 0x10000000,
        /// <summary>
        /// 0x20000000
        /// </summary>
        AskPrice14 = 0x20000000,
        /// <summary>
        /// 0x20000000
        /// </summary>
        AskVolume14 = 0x20000000,
        /// <summary>
        /// 0x40000000
        /// </summary>
        BidPrice15 = 0x40000000,
        /// <summary>
        /// 0x40000000
        /// </summary>
        BidVolume15 = 0x40000000,
        /// <summary>
        /// 0x80000000
        /// </summary>
        AskPrice15 = 0x80000000,
        /// <summary>
        /// 0x80000000
        /// </summary>
        AskVolume15 = 0x80000000,
        /// <summary>
        /// 0x100000000
        /// </summary>
        BidPrice16 = 0x100000000,
        /// <summary>
        /// 0x100000000
        /// </summary>
        BidVolume16 = 0x100000000,
        /// <summary>
        /// 0x200000000
        /// </summary>
        AskPrice16 = 0x200000000,
        /// <summary>
        /// 0x200000000
        /// </summary>
        AskVolume16 = 0x200000000,
        /// <summary>
        /// 0x400000000
        /// </summary>
        BidPrice17 = 0x400000000,
        /// <summary>
        /// 0x400000000
        /// </summary>
        BidVolume17 = 0x400000000,
        /// <summary>
        /// 0x800000000
        /// </summary>
        AskPrice17 = 0x800000000,
        /// <summary>
        /// 0x800000000
        /// </summary>
        AskVolume17 = 0x800000000,
        /// <summary>
        /// 0x1000000000
        /// </summary>
        BidPrice18 = 0x1000000000,
        /// <summary>
        /// 0x1000000000
        /// </summary>
        BidVolume18 = 0x1000000000,
        /// <summary>
        /// 0x2000000000
        /// </summary>
        AskPrice18 = 0x2000000000,
        /// <summary>
        /// 0x2000000000
        /// </summary>
        AskVolume18 = 0x2000000000,
        /// <summary>
        /// 0x4000000000
        /// </summary>
        BidPrice19 = 0x4000000000,
        /// <summary>
        /// 0x4000000000
        /// </summary>
        BidVolume19 = 0x4000000000,
        /// <summary>
        /// 0x8000000000
        /// </summary>
        AskPrice19 = 0x8000000000,
        /// <summary>
        /// 0x8000000000
        /// </summary>
        AskVolume19 = 0x8000000000,
        /// <summary>
        /// 0x10000000000
        /// </summary>
        BidPrice20 = 0x10000000000,
        /// <summary>
        /// 0x10000000000
        /// </summary>
        BidVolume20 = 0x10000000000,
        /// <summary>
        /// 0x20000000000
        /// </summary>
        AskPrice20 = 0x20000000000,
        /// <summary>
        /// 0x20000000000
        /// </summary>
        AskVolume20 = 0x20000000000
    }

    /// <summary>
    /// 揭示的行情資料內容遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotColumnDepthExtra : long
    {
        /// <summary>
        /// 0x00000001
        /// </summary>
        Date = 0x00000001,
        /// <summary>
        /// 0x00000002
        /// </summary>
        Time = 0x00000002,
        /// <summary>
        /// 0x00000004
        /// </summary>
        AskCount = 0x00000004,
        /// <summary>
        /// 0x00000008
        /// </summary>
        OpenAskCount = 0x00000008,
        /// <summary>
        /// 0x00000010
        /// </summary>
        BidCount = 0x00000010,
        /// <summary>
        /// 0x00000020
        /// </summary>
        OpenBidCount = 0x00000020,
        /// <summary>
        /// 0x00000040
        /// </summary>
        AskVolume = 0x00000040,
        /// <summary>
        /// 0x00000080
        /// </summary>
        OpenAskVolume = 0x00000080,
        /// <summary>
        /// 0x00000100
        /// </summary>
        BidVolume = 0x00000100,
        /// <summary>
        /// 0x00000200
        /// </summary>
        OpenBidVolume = 0x00000200
    }

    /// <summary>
    /// 行情資料類型遮罩
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotationType : int
    {
        /// <summary>
        /// 有成交價量的行情資料
        /// </summary>
        Deal = 0x00000001,
        /// <summary>
        /// 有揭示價的行情資料
        /// </summary>
        Depth = 0x00000002,
        /// <summary>
        /// 有揭示價的行情資料
        /// </summary>
        Deal_Extra = 0x00000004,
        /// <summary>
        /// 有揭示價的行情資料
        /// </summary>
        Depth_Extra = 0x00000008,
        /// <summary>
        /// 遮罩：全部
        /// </summary>
        All = -1,
    }

    /// <summary>
    /// Each member is a separate bit in a different byte, so one state can carry several at once.
    /// For example, Realtime | LastRecord is 0x10002 and Snapshot | Reconnect is 0x101. Test with a
    /// bitwise AND or HasFlag rather than ==, because a combined value equals none of the named
    /// members. No member is zero, so 0 means no bit is set and prints as "0" rather than a name.
    /// </summary>
    [System.FlagsAttribute]
    public enum QuotationState : int
    {
        /// <summary>
        /// <para>快照</para>
        /// </summary>
        Snapshot = 0x00000001,
        /// <summary>
        /// <para>即時</para>
        /// </summary>
        Realtime = 0x00000002,
        /// <summary>
        /// <para>重新連線</para>
        /// </summary>
        Reconnect = 0x00000100,
        /// <summary>
        /// <para>最後一筆資料</para>
        /// </summary>
        LastRecord = 0x00010000,
    }

    /// <summary>
    /// 查詢歷史資料後回傳的資料態態的種類
    /// </summary>
    public enum ResponseDataType : int
    {
        /// <summary>
        /// tick
        /// </summary>
        Tick = 1,
        /// <summary>
        /// 揭示K棒
        /// </summary>
        Depth = 2,
        /// <summary>
        /// K棒
        /// </summary>
        Candlestick = 3
    }

    /// <summary>
    /// 
    /// <para>更新的類型</para>
    /// </summary>
    [System.Flags]
    public enum RespDataStatus : int
    {
        /// <summary>
        /// <para>Open = 第一次送出資料(open)</para>
        /// </summary>
        Open = 0x0000001,
        /// <summary>
        /// <para>Update = 中途的更新(middle/update)</para>
        /// </summary>
        Update = 0x0000002,
        /// <summary>
        /// <para>Close = 已經是最後一次送出資料(last/close)</para>
        /// </summary>
        Close = 0x0000004,
        /// <summary>
        /// <para>Realtime = 即時走勢</para>
        /// </summary>
        Realtime = 0x0000010,
        /// <summary>
        /// <para>History = 歷史走勢</para>
        /// </summary>
        History = 0x0000020,
    }

    /// <summary>
    /// C API 傳輸之 CPP 元件型別的離開點。
    /// </summary>
    enum Result : int
    {
        /// <summary>
        /// 緩衝區不足
        /// </summary>
        BufferNotEnought = -11,
        /// <summary>
        /// 已經有相同請求
        /// </summary>
        AlreadyExist = -10,
        /// <summary>
        /// 拒絕請求
        /// </summary>
        RequestDenied = -9,
        /// <summary>
        /// 不存在的退訂
        /// </summary>
        UnsubscribeNotExist = -8,
        /// <summary>
        /// 拒絕訂閱
        /// </summary>
        SubscribeDenied = -7,
        /// <summary>
        /// 未完成實作
        /// </summary>
        MissImplement = -6,
        /// <summary>
        /// 請求代號錯誤
        /// </summary>
        InvalidRId = -5,
        /// <summary>
        /// 參數錯誤
        /// </summary>
        InvalidArgument = -4,
        /// <summary>
        /// 工作階段尚未建立
        /// </summary>
        SessionNotComplete = -3,
        /// <summary>
        /// 工作階段不存在
        /// </summary>
        SessionNotExist = -2,
        /// <summary>
        /// 失敗
        /// </summary>
        Fail = -1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 訂閱已經存在
        /// </summary>
        SubscribeExist = 1
    }

    /// <summary>
    /// 排程模式
    /// </summary>
    public enum ScopeMode : int
    {
        /// <summary>
        /// 無條件連続交易時段
        /// </summary>
        Always = 0,
        /// <summary>
        /// 左開右閉的交易時段,例如 08:00 < t <= 12:00
        /// </summary>
        LxGEn = 1,
        /// <summary>
        /// 左閉右開的交易時段,例如 08:00 <= t < 12:00
        /// </summary>
        LExGn = 2
    }

    /// <summary>
    /// 成交條件
    /// </summary>
    public enum TradeCondition : int
    {
        /// <summary>
        /// Regular Two-Sided Open Outcry Trade
        /// </summary>
        Regular = 000,
        /// <summary>
        /// Out of Sequence - Combo trade done at exchanged set price
        /// </summary>
        ComboToCombo = 001,
        /// <summary>
        /// Non-Ref Trade Thru Exempt/Non-Ref
        /// </summary>
        ComboToLeg = 002,
        /// <summary>
        /// OddLot Trade
        /// </summary>
        OddLot = 003,
        /// <summary>
        /// Price differs significantly from the current market
        /// </summary>
        NonDirectOffExchange = 004,
        /// <summary>
        /// C# has no octal literals, so the leading zeros on the neighbouring members are only
        /// padding: 008 is 8 and 009 is 9, and Late = 5 is the same number 005 would give. The
        /// members form the unbroken run 0 to 9, and renumbering any of them changes the meaning of
        /// every value already stored as an int.
        /// </summary>
        Late = 5,
        /// <summary>
        /// Auction
        /// </summary>
        Auction = 006,
        /// <summary>
        /// Trade through or base intended for another market center
        /// </summary>
        DirectOffExchange = 007,
        /// <summary>
        /// Automatically exacuted in part or whole from an inventory of bunched principal order(s) judged to be joint back-up quotation(s)
        /// </summary>
        AutomaticInternalized = 008,
        /// <summary>
        /// Overseas Trade
        /// </summary>
        Overseas = 009
    }

    /// <summary>
    /// 商品交易狀態
    /// </summary>
    public enum TradeSessionState : int
    {
        /// <summary>
        /// Stop is 0, so a zero-filled value of this type reads as Stop even when no state was ever
        /// set. The TsState field of a default Mdcs_Quot_Basic is one such value.
        /// </summary>
        Stop = 0,
        Start = 1,
        Clear = 2,
        /// <summary>
        /// Open (3) and Close (4) share names with RespDataStatus.Open and Close but not their
        /// numbers (0x1 and 0x4 there), so a value cannot be cast from one enum to the other.
        /// </summary>
        Open = 3,
        Close = 4,
        /// <summary>
        /// The numbers skip 5 to 8. An int in that gap still casts to this enum without error,
        /// fails Enum.IsDefined and prints as a bare number. A range test such as state &gt;= Open
        /// also takes in the gap, Remove and NoConnect.
        /// </summary>
        Remove = 9,
        /// <summary>
        /// Values are matched by number, not by name, so keep 9 and 10 fixed when adding members in
        /// the gap.
        /// </summary>
        NoConnect = 10
    }
}
