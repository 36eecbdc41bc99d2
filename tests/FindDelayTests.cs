/*
 * Checks that the delay logger writes to its file only in three cases: the work is slow, a step is
 * stamped late, or a begin is overtaken by another. An empty path turns writing off but still
 * keeps the last message.
 */
using System;
using System.IO;
using System.Threading;
using IxtaNia;
using Xunit;

namespace IxtaNia.Tests
{
    public class FindDelayTests
    {
        /// <summary>
        /// A fresh temporary path for each test, so a file left by another test cannot satisfy the
        /// asserts.
        /// </summary>
        static string NewLogPath()
        {
            return Path.Combine(Path.GetTempPath(), "finddelay-" + Guid.NewGuid() + ".log");
        }

        [Fact]
        public void EndWriteWritesOnlyPastItsThresholds()
        {
            string path = NewLogPath();
            FindDelay log = new FindDelay(path);
            log.BeginWrite("quick");
            log.EndWrite("done");
            // A fast begin/end pair writes nothing, so the file is never created.
            Assert.False(File.Exists(path));

            log.BeginWrite("slow work");
            Thread.Sleep(150);
            log.EndWrite("done");
            Assert.Contains("slow work", File.ReadAllText(path));
            Assert.Contains("WorkSpan", File.ReadAllText(path));

            log.BeginWrite("late tick");
            // A step stamped one second earlier makes EndWrite log the block even though it ends
            // at once.
            log.Write(DateTime.Now.AddSeconds(-1), "tick");
            log.EndWrite("done");
            Assert.Contains("late tick", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void EndWriteAllAndAnUnfinishedBeginAlwaysWrite()
        {
            string path = NewLogPath();
            FindDelay log = new FindDelay(path);
            log.BeginWrite("first");
            // A second BeginWrite before the first one ends writes the first block at once.
            log.BeginWrite("second");
            Assert.Contains("first", File.ReadAllText(path));

            log.EndWriteAll("done");
            Assert.Contains("second", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void EmptyLogPathWritesNothing()
        {
            FindDelay log = new FindDelay("");
            log.BeginWrite("work");
            log.Write(DateTime.Now.AddSeconds(-1), "tick");
            Thread.Sleep(150);
            log.EndWrite("done");
            log.EndWriteAll("all");
            // No file is involved, yet LastMassage still keeps the last text passed in.
            Assert.Equal("all", log.LastMassage);
        }
    }
}
