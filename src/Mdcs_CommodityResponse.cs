/*
 * Turns a native commodity reply into managed objects. CommodityResponse reads the reply struct
 * and keeps its error code and message. It then walks three contiguous native arrays in turn,
 * exchanges, commodity roots and commodities, each by its count and the marshaled size of its
 * element struct. ContinuousResponse does the same for a reply that carries only commodities.
 * Every element is read while the constructor runs.
 */
using System;
using System.Runtime.InteropServices;

namespace IxtaNia
{
    public class CommodityResponse
    {
        internal CommodityResponse(IntPtr CommodityResponse)
        {
            Mdcs_CommodityResponse obj = (Mdcs_CommodityResponse)System.Runtime.InteropServices.Marshal.PtrToStructure(CommodityResponse, typeof(Mdcs_CommodityResponse));
            ErrorCode = obj.ErrorCode;
            // A null message pointer leaves ErrorMessage null. The arrays are read whatever
            // ErrorCode says, and with a count of zero the loop never runs, so that array's
            // pointer is never dereferenced.
            if (obj.ErrorMessage != IntPtr.Zero) this.ErrorMessage = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.ErrorMessage);
            // ref Exchanges
            Exchange[] exchanges = new Exchange[obj.ExchangeCount];
            // The i-th Exchange is built from the array start plus i times the marshaled size of
            // Mdcs_Exchange.
            Int64 ptr = obj.Exchange.ToInt64();
            Int64 size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_Exchange));
            for (int i = 0; i < obj.ExchangeCount; i++)
            {
                exchanges[i] = new Exchange(new IntPtr(ptr));
                ptr = ptr + size;
            }
            Exchanges = exchanges;
            // ref CommodityRoots
            CommodityRoot[] roots = new CommodityRoot[obj.CommodityRootCount];
             // ptr and size are reused for the root array, reset to its start and its element
             // size.
             ptr = obj.CommodityRoot.ToInt64();
             size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_CommodityRoot));
            for (int i = 0; i < obj.CommodityRootCount; i++)
            {
                // Each CommodityRoot allocates its own unmanaged price-scale block while it is
                // built here.
                roots[i] = new CommodityRoot(new IntPtr(ptr));
                ptr = ptr + size;
            }
            CommodityRoots = roots;
            // ref Commoditys
            Commodity[] commds = new Commodity[obj.CommodityCount];
             // The commodity array is walked the same way, with the Mdcs_Commodity stride.
             ptr = obj.Commodity.ToInt64();
             size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_Commodity));
            for (int i = 0; i < obj.CommodityCount; i++)
            {
                commds[i] = new Commodity(new IntPtr(ptr));
                ptr = ptr + size;
            }
            Commoditys = commds;
        }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public Exchange[] Exchanges { get; private set; }
        public CommodityRoot[] CommodityRoots { get; private set; }
        public Commodity[] Commoditys { get; private set; }
    }

    public class ContinuousResponse
    {

        internal ContinuousResponse(IntPtr ContinuousResponse)
        {
            // Only the error fields and the commodity array are read from this reply.
            Mdcs_ContinuousResponse obj = (Mdcs_ContinuousResponse)System.Runtime.InteropServices.Marshal.PtrToStructure(ContinuousResponse, typeof(Mdcs_ContinuousResponse));
            ErrorCode = obj.ErrorCode;
            if (obj.ErrorMessage != IntPtr.Zero) this.ErrorMessage = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.ErrorMessage);

            // ref Commoditys
            Commodity[] commds = new Commodity[obj.CommodityCount];
            // Same stride walk as in CommodityResponse: element i is read at the array start plus
            // i times the marshaled size of Mdcs_Commodity.
            Int64 ptr = obj.Commodity.ToInt64();
            Int64 size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_Commodity));
            for (int i = 0; i < obj.CommodityCount; i++)
            {
                commds[i] = new Commodity(new IntPtr(ptr));
                ptr = ptr + size;
            }
            Commoditys = commds;
        }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public Commodity[] Commoditys { get; private set; }
    }
}
