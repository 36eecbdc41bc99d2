/*
 * Buffers timestamped log lines in memory during a measured session and appends them to a file
 * only if the session turned out slow, or always when it is ended with EndWriteAll. The calls are
 * expected in the order BeginWrite, any number of Write, then EndWrite or EndWriteAll. BeginWrite
 * records the start time, the tick overload of Write remembers the session's first tick time, and
 * EndWrite measures both spans before flushing or discarding. An empty path disables file output,
 * while LastMassage still tracks the latest text. The queue and status are shared across calls
 * without locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace IxtaNia
{
    /// <summary>
    /// CSharp測試用LOG
    /// </summary>
    public class FindDelay
    {
        /// <summary>
        /// 各個LOG的狀態
        /// </summary>
        enum ELOGSTATUS
        {
            /// <summary>
            /// 開始
            /// </summary>
            ELS_BEG=0,
            /// <summary>
            /// 結束
            /// </summary>
            ELS_END=1,
            /// <summary>
            /// 停止
            /// </summary>
            ELS_KEEP=2
        };
        /// <summary>
        /// Log檔案路徑
        /// </summary>
        private string m_strLogPath;
        /// <summary>
        /// LOG記錄字串
        /// </summary>
        private Queue<string> m_strTexts;
        /// <summary>
        /// Tick到達MdcSever
        /// </summary>
        private DateTime m_TickTime = DateTime.MinValue;
        /// <summary>
        /// LOG狀態
        /// </summary>
        private ELOGSTATUS m_Status = ELOGSTATUS.ELS_END;
        /// <summary>
        /// 開始記錄時間
        /// </summary>
        DateTime m_BegTime;
        /// <summary>
        /// 結束記錄時間
        /// </summary>
        DateTime m_EndTime;

        public string LastMassage;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="strLogPath"></param>
        public FindDelay(string strLogPath)
        {
            // Placeholder start time; while the path is empty, every public method returns
            // whatever m_BegTime currently holds.
            m_BegTime = new DateTime(1, 1, 1, 1, 1, 1, 1);
            m_EndTime = new DateTime(1, 1, 1, 1, 1, 1, 1);
            m_strLogPath = strLogPath;
            m_strTexts = new Queue<string>();
        }
        /// <summary>
        /// 開始記錄時間
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public DateTime BeginWrite(string strText)
        {
            LastMassage = strText;
            
            if (m_strLogPath == "")
            {
                return m_BegTime;
            }
            // A session that was begun but never ended still holds queued lines. They are flushed
            // here before the queue is reused, so they do not leak into the next session.
            if ((m_Status != ELOGSTATUS.ELS_END)&&(m_strTexts.Count>0))
            {
                try
                {
                    StreamWriter sw = new StreamWriter(m_strLogPath, true);
                    sw.WriteLine(" ");
                    sw.WriteLine(" ");
                    while (0 != m_strTexts.Count)
                    {
                        string strWrite = m_strTexts.Dequeue();
                        sw.WriteLine(strWrite);
                    }
                    sw.Close();
                }
                catch
                {
                    // A failed write clears the path, which disables logging for the rest of this
                    // object's life. Lines not yet written stay in the queue.
                    m_strLogPath = "";
                }
            }
            m_Status = ELOGSTATUS.ELS_BEG;
            m_BegTime = Write(strText);
            // Reset after Write so the tick overload captures the first tick time of the new
            // session.
            m_TickTime = DateTime.MinValue;
            return m_BegTime;
        }
        /// <summary>
        /// 寫入Log訊息
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public DateTime Write(string strText)
        {
            LastMassage = strText;

            if (m_strLogPath == "")
            {
                return m_BegTime;
            }
            DateTime CurrTime = DateTime.Now;
            // The hh pattern is 12-hour with no AM/PM marker, so a line queued at 14:05:09.042
            // starts with 02:05:09.042.
            string WriteText = CurrTime.ToString("hh:mm:ss.fff ") + strText;
            m_strTexts.Enqueue(WriteText);
            return CurrTime;
        }
        /// <summary>
        /// 寫入Log訊息
        /// </summary>
        /// <param name="TickTime"></param>
        /// <param name="strText"></param>
        /// <returns></returns>
        public DateTime Write(DateTime TickTime, string strText)
        {
            LastMassage = strText;

            if (m_strLogPath == "")
            {
                return m_BegTime;
            }
            DateTime CurrTime = DateTime.Now;
            string WriteText = CurrTime.ToString("hh:mm:ss.fff ") + strText;
            m_strTexts.Enqueue(WriteText);
            // Only the first tick time after BeginWrite is kept, so TickSpan measures from the
            // earliest tick of the session.
            if (m_TickTime == DateTime.MinValue)
            {
                m_TickTime = TickTime;
            }
            return CurrTime;
        }
        /// <summary>
        /// 記錄結束時間
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public DateTime EndWrite(string strText)
        {
            LastMassage = strText;
            if (m_strLogPath == "")
            {
                return m_BegTime;
            }
            m_EndTime = Write(strText);
            TimeSpan WorkSpan = m_EndTime - m_BegTime;
            TimeSpan TickSpan;
            if (m_TickTime != DateTime.MinValue)
            {
                TickSpan = m_EndTime - m_TickTime;
            }
            else
            {
                TickSpan = new TimeSpan(0,0,0,0,0);
            }
            // Example: EndWrite 80 ms after BeginWrite gives a WorkSpan of 80 ms, but if the first
            // tick time was 240 ms before BeginWrite, TickSpan is 320 ms and the lines are still
            // flushed.
            if ((WorkSpan >= new TimeSpan(0, 0, 0, 0, 100)) || (TickSpan >= new TimeSpan(0, 0, 0, 0, 300)))
            {
                m_strTexts.Enqueue(string.Format("WorkSpan = {0}, TickSpan = {1}",WorkSpan , TickSpan));

                // Unlike in BeginWrite, this write has no try/catch, so an I/O error propagates to
                // the caller before the status is set to ended.
                StreamWriter sw = new StreamWriter(m_strLogPath, true);
                sw.WriteLine(" ");
                sw.WriteLine(" ");
                while (0 != m_strTexts.Count)
                {
                    string strWrite = m_strTexts.Dequeue();
                    sw.WriteLine(strWrite);
                }
                sw.Close();
            }
            else
            {
                // Fast sessions are discarded entirely, including the summary line that would have
                // been added.
                m_strTexts.Clear();
            }
            m_Status = ELOGSTATUS.ELS_END;
            return m_EndTime;
        }
        /// <summary>
        /// 記錄結束時間 (不管時間長度而記錄)
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public DateTime EndWriteAll(string strText)
        {
            LastMassage = strText;
            if (m_strLogPath.Length == 0)
                return m_BegTime;

            m_EndTime = Write(strText);
            // Writes regardless of the spans and adds no summary line.
            StreamWriter sw = new StreamWriter(m_strLogPath, true);
            sw.WriteLine(" ");
            sw.WriteLine(" ");
            while (0 != m_strTexts.Count)
            {
                string strWrite = m_strTexts.Dequeue();
                sw.WriteLine(strWrite);
            }
            sw.Close();
            m_Status = ELOGSTATUS.ELS_END;
            return m_EndTime;
        }


    }
}
